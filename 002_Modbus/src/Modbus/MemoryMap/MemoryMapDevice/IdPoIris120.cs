/*
 * Repeats IdPo's nineteen members at the same values 0 to 18, then adds PO_Fmax at 19 and PO_Fmin
 * at 20, which makes PO_COUNT 21.
 */
namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Перечисление для параметров ПО
    /// </summary>
    public enum IdPoIris120
    {
        PO_MAX_I = 0,
        PO_MIN_I,
        PO_MAX_3I0,
        PO_MAX_U,
        PO_MIN_U,
        PO_MAX_3U0,
        PO_I2max,
        PO_U2max,
        PO_DImax,
        PO_Pmax,
        PO_Pmin,
        PO_Qmax,
        PO_Qmin,
        PO_Smax,
        PO_Smin,
        PO_Cosmin,
        PO_DI2max,
        PO_D3I0max,
        PO_DUmax,
        PO_Fmax,
        PO_Fmin,
        PO_COUNT
    };
}
