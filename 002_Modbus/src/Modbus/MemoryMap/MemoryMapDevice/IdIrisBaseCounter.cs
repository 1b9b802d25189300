/*
 * Numbers six IRIS_BASE counters from 0 to 5 by position; COUNT, last, is 6, the number of
 * counters before it.
 */
namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Перечисление для индексов счетчиков Ирис-полной
    /// </summary>
    public enum IdIrisBaseCounter
    {
        IRIS_BASE_ID_COUNTER_P1 = 0,
        IRIS_BASE_ID_COUNTER_P2,
        IRIS_BASE_ID_COUNTER_Q1,
        IRIS_BASE_ID_COUNTER_Q2,
        IRIS_BASE_ID_COUNTER_S1,
        IRIS_BASE_ID_COUNTER_S2,
        IRIS_BASE_ID_COUNTER_COUNT,
    };
}
