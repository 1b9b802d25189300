/*
 * Numbers IRISDIN quantities in magnitude-phase pairs: pair k has its magnitude at 2k and its
 * phase at 2k+1. For example UAB is 12 and UAB_PHASE is 13.
 */
namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Перечисление для показателей счетчика Ирис-DIN
    /// </summary>
    public enum IdIrisDinReadPhase
    {
        IRISDIN_ID_MEASURE_IA = 0,
        IRISDIN_ID_MEASURE_IA_PHASE,
        IRISDIN_ID_MEASURE_IB,
        IRISDIN_ID_MEASURE_IB_PHASE,
        IRISDIN_ID_MEASURE_IC,
        IRISDIN_ID_MEASURE_IC_PHASE,
        IRISDIN_ID_MEASURE_UA,
        IRISDIN_ID_MEASURE_UA_PHASE,
        IRISDIN_ID_MEASURE_UB,
        IRISDIN_ID_MEASURE_UB_PHASE,
        IRISDIN_ID_MEASURE_UC,
        IRISDIN_ID_MEASURE_UC_PHASE,
        IRISDIN_ID_MEASURE_UAB,
        IRISDIN_ID_MEASURE_UAB_PHASE,
        IRISDIN_ID_MEASURE_UBC,
        IRISDIN_ID_MEASURE_UBC_PHASE,
        IRISDIN_ID_MEASURE_UCA,
        IRISDIN_ID_MEASURE_UCA_PHASE,
        IRISDIN_ID_MEASURE_3U0,
        IRISDIN_ID_MEASURE_3U0_PHASE,
        /// <summary>
        /// COUNT is 20, covering ten pairs; a member inserted above it shifts every later value and
        /// COUNT.
        /// </summary>
        IRISDIN_ID_MEASURE_COUNT
    };
}
