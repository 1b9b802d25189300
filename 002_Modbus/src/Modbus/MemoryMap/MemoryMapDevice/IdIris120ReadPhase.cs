/*
 * Numbers IRIS120 quantities by declaration order, each magnitude followed directly by its phase.
 * Magnitudes therefore fall on even values and phases on odd ones; for example UA is 6 and
 * UA_PHASE is 7.
 */
namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Перечисление для показателей счетчика Ирис-120
    /// </summary>
    public enum IdIris120ReadPhase
    {
        IRIS120_ID_MEASURE_IA = 0,
        IRIS120_ID_MEASURE_IA_PHASE,
        IRIS120_ID_MEASURE_IB,
        IRIS120_ID_MEASURE_IB_PHASE,
        IRIS120_ID_MEASURE_IC,
        IRIS120_ID_MEASURE_IC_PHASE,
        IRIS120_ID_MEASURE_UA,
        IRIS120_ID_MEASURE_UA_PHASE,
        IRIS120_ID_MEASURE_UB,
        IRIS120_ID_MEASURE_UB_PHASE,
        IRIS120_ID_MEASURE_UC,
        IRIS120_ID_MEASURE_UC_PHASE,
        IRIS120_ID_MEASURE_UAB,
        IRIS120_ID_MEASURE_UAB_PHASE,
        IRIS120_ID_MEASURE_UBC,
        IRIS120_ID_MEASURE_UBC_PHASE,
        IRIS120_ID_MEASURE_UCA,
        IRIS120_ID_MEASURE_UCA_PHASE,
        IRIS120_ID_MEASURE_3U0,
        IRIS120_ID_MEASURE_3U0_PHASE,
        /// <summary>
        /// COUNT is 20, covering ten magnitude-phase pairs. Inserting a member anywhere above
        /// shifts every later value, COUNT included, and breaks the even/odd pairing unless both
        /// halves of a pair are added.
        /// </summary>
        IRIS120_ID_MEASURE_COUNT
    };
}
