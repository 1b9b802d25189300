/*
 * DeviceId gives each device an explicit uint code, with UNKNOWN at 0xFFFFFFFF, the largest uint.
 */
namespace Modbus.ModbusClientNS
{
    public enum DeviceId : uint
    {
        LUTIK = 0x00,
        IRIS = 0x1A,
        IRIS_NINJA = 0x1C,
        IRIS_120 = 0x1D,
        IRIS_BASE = 0x1F,
        IRIS_O2 = 0x1E,
        IRIS_DIN = 0x21,
        IRIS_SOPT = 0x23,
        UNKNOWN = 0xFFFFFFFF
    }
    public enum MB_Request
    {
        MBR_GET_AOS,
        MBR_GET_AOS_SECONDARY,
        MBR_GET_AOS_UTILITY,
        MBR_GET_BOS,
        MBR_SET_BOS,
        MBR_GET_BIS,
        MBR_GET_RANGE_AOS_SETTINGS,
        MBR_GET_AOS_SETTINGS,
        MBR_GET_AOS_DATA,
        /// <summary>
        /// MBR_COUNT is 9, the number of requests above it.
        /// </summary>
        MBR_COUNT
    }
}
