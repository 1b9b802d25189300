/*
 * Numbers six IRIS120 counters from 0 to 5 by position; the trailing COUNT member is 6, the number
 * of counters before it.
 */
namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Перечисление для индексов счетчиков Ирис-120
    /// </summary>
    public enum IdIris120Counter
    {
        IRIS120_ID_COUNTER_P1 = 0,
        IRIS120_ID_COUNTER_P2,
        IRIS120_ID_COUNTER_Q1,
        IRIS120_ID_COUNTER_Q2,
        IRIS120_ID_COUNTER_S1,
        IRIS120_ID_COUNTER_S2,
        IRIS120_ID_COUNTER_COUNT,
    };
}
