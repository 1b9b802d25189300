/*
 * Numbers the ISOPT measured quantities from 0 to 13 by declaration order; COUNT, last, is 14.
 * Unlike the other ReadSign enums here, it starts at ud1 and has no current or power members.
 */
namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Перечисление для показателей Ирис-СОПТ
    /// </summary>
    public enum IdIrisSoptReadSign
    {
        ISOPT_ID_MEASURE_ud1 = 0,
        ISOPT_ID_MEASURE_ud2,
        ISOPT_ID_MEASURE_ud3,
        ISOPT_ID_MEASURE_U1,
        ISOPT_ID_MEASURE_U2,
        ISOPT_ID_MEASURE_Ug0,
        ISOPT_ID_MEASURE_Uab,
        ISOPT_ID_MEASURE_U1g,
        ISOPT_ID_MEASURE_U2g,
        ISOPT_ID_MEASURE_Uabasym,
        ISOPT_ID_MEASURE_Uabskew,
        ISOPT_ID_MEASURE_kpUab,
        ISOPT_ID_MEASURE_Uabasym_abs,
        ISOPT_ID_MEASURE_Uabskew_abs,
        ISOPT_ID_MEASURE_COUNT
    };
}
