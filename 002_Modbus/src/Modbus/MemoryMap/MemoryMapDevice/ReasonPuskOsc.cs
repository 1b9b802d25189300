namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Причины пуска осциллографа ИРИС-МИ; коды те же, что в ReasonPuskOscNewVershion.
    /// </summary>
    public enum ReasonPuskOsc
    {
        REASON_manual_start = 0,
        REASON_max_i = 1,
        REASON_min_i = 2,
        REASON_max_3i0 = 3,
        REASON_max_u = 4,
        REASON_min_u = 5,
        REASON_max_3u0 = 6,
        REASON_do = 0x35
    }

    /// <summary>
    /// Причины пуска осциллографа ИРИС-120 и ИРИС-DIN; коды те же, что в ReasonPuskOscNewVershion,
    /// частота (Fmax, Fmin) продолжает их после REASON_DUmax.
    /// </summary>
    public enum ReasonPuskOscIris120
    {
        REASON_manual_start = 0,
        REASON_max_i = 1,
        REASON_min_i = 2,
        REASON_max_3i0 = 3,
        REASON_max_u = 4,
        REASON_min_u = 5,
        REASON_max_3u0 = 6,
        REASON_I2max = 7,
        REASON_U2max = 8,
        REASON_DImax = 9,
        REASON_Pmax = 10,
        REASON_Pmin = 11,
        REASON_Qmax = 12,
        REASON_Qmin = 13,
        REASON_Smax = 14,
        REASON_Smin = 15,
        REASON_DCosmin = 16,
        REASON_DI2max = 17,
        REASON_D3I0max = 18,
        REASON_DUmax = 19,
        REASON_Fmax = 20,
        REASON_Fmin = 21,
        REASON_do = 0x35
    }
}
