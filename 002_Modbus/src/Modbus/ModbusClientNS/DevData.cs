/*
 * Holds what a caller learned about one identified device, and reserves one int per fast setting
 * of its model. The constructor only sizes FastSettings, and every other field keeps its default
 * until the caller fills it.
 */
using Modbus.MemoryMap.MemoryMapDevice;

namespace Modbus.ModbusClientNS
{
    /// <summary>
    /// Сведения об опознанном приборе: модель, параметры связи, серийный номер и быстрые уставки
    /// (по одной на каждый элемент списка FastSettings этой модели).
    /// </summary>
    public class DevData
    {
        public uint Id;
        public string Name;
        public int Baudrate;
        public int AddrMb;
        public string PortName;
        public int Parity;
        public int StopBit;
        public int SerialNum;
        public int[] FastSettings;

        public DevData(DeviceId deviceId)
        {
            FastSettings = new int[FastSettingsCount(deviceId)];
        }

        private static int FastSettingsCount(DeviceId deviceId)
        {
            // Each known model maps to the length of its own FastSettings list, so IRIS_SOPT gets
            // 4 slots. Any other DeviceId gives an empty array, not null.
            switch (deviceId)
            {
                case DeviceId.IRIS: return IvaUst.FastSettings.Length;
                case DeviceId.IRIS_NINJA: return IrisNinjaUst.FastSettings.Length;
                case DeviceId.IRIS_120: return Iris120Ust.FastSettings.Length;
                case DeviceId.IRIS_DIN: return IrisDinUst.FastSettings.Length;
                case DeviceId.IRIS_BASE: return IrisBaseUst.FastSettings.Length;
                case DeviceId.IRIS_O2: return IrisO2Ust.FastSettings.Length;
                case DeviceId.IRIS_SOPT: return IrisSoptUst.FastSettings.Length;
                default: return 0;
            }
        }
    }
}
