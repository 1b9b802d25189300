/*
 * Defines numeric codes for start reasons (the three ReasonPuskOsc enums) and for device kinds
 * (TypeDeviceIris). C# numbers members from 0, or from the last explicit value plus one, so a raw
 * number maps to the member at that position.
 */
using Modbus.ModbusClientNS;

namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Codes fall into three bands: 0 to 6 for the PO members, 64 to 73 for the SIGNAL_OUT members,
    /// and 128 for REASON_do.
    /// </summary>
    public enum ReasonPuskOscIrisSOPT
    {
        REASON_manual_start,
        REASON_PO_MAX_Uzpn,
        REASON_PO_MIN_Uzmn,
        REASON_PO_MIN_Uzqr,
        REASON_PO_MAX_Upuls,
        REASON_PO_MAX_Uasym,
        REASON_PO_MAX_Uskew,

        /// <summary>
        /// The explicit 64 restarts numbering, so REASON_SIGNAL_OUT_LOW is 65 and
        /// REASON_SIGNAL_OUT_U2g_GT_U1g is 73.
        /// </summary>
        REASON_SIGNAL_OUT_HIGHT = 64,
        REASON_SIGNAL_OUT_LOW,
        REASON_SIGNAL_OUT_DISCHARGE,
        REASON_SIGNAL_OUT_PULSES,
        REASON_SIGNAL_OUT_ASYMMETRY,
        REASON_SIGNAL_OUT_SKEW,
        REASON_SIGNAL_OUT_U1_GT_U2,
        REASON_SIGNAL_OUT_U2_GT_U1,
        REASON_SIGNAL_OUT_U1g_GT_U2g,
        REASON_SIGNAL_OUT_U2g_GT_U1g,


        REASON_do = 128

    }

    public enum ReasonPuskOscNewVershion
    {
        REASON_manual_start,
        REASON_max_i,
        REASON_min_i,
        REASON_max_3i0,
        REASON_max_u,
        REASON_min_u,
        REASON_max_3u0,
        REASON_I2max,
        REASON_U2max,
        REASON_DImax,
        REASON_Pmax,
        REASON_Pmin,
        REASON_Qmax,
        REASON_Qmin,
        REASON_Smax,
        REASON_Smin,
        REASON_DCosmin,
        REASON_DI2max,
        REASON_D3I0max,
        REASON_DUmax,
        /// <summary>
        /// The implicit members run 0 to 19 (REASON_DUmax), while REASON_do stands apart at 0x35,
        /// which is 53.
        /// </summary>
        REASON_do = 0x35
    };
    /// <summary>
    /// Типы устройств
    /// </summary>
    public enum TypeDeviceIris
    {
        /// <summary> Iris </summary>
        TDI_1,
        /// <summary> IrisNew </summary>
        TDI_NEW,
        /// <summary> IrisNinja </summary>
        TDI_NINJA,
        /// <summary> Iris120 </summary>
        TDI_IRIS120,
        /// <summary> IrisDIN </summary>
        TDI_IRISDIN,
        /// <summary> ISOPT </summary>
        TDI_ISOPT

    }

    /// <summary>
    /// Values run 0 to 4, plus REASON_do at 128, the same value REASON_do has in
    /// ReasonPuskOscIrisSOPT.
    /// </summary>
    public enum ReasonPuskOscNinja
    {
        REASON_manual_start,
        REASON_MIN_U_OSC,
        REASON_MIN_I_OSC,
        REASON_MAX_U_OSC,
        REASON_MAX_I_OSC,
        REASON_do = 128
    }
}
