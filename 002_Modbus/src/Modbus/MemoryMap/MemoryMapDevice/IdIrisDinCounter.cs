/*
 * Numbers six IRISDIN counters from 0 to 5 in order, so Q1 is 2; the trailing COUNT is 6.
 */
namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Перечисление для индексов счетчиков Ирис-DIN
    /// </summary>
    public enum IdIrisDinCounter
    {
        IRISDIN_ID_COUNTER_P1 = 0,
        IRISDIN_ID_COUNTER_P2,
        IRISDIN_ID_COUNTER_Q1,
        IRISDIN_ID_COUNTER_Q2,
        IRISDIN_ID_COUNTER_S1,
        IRISDIN_ID_COUNTER_S2,
        IRISDIN_ID_COUNTER_COUNT,
    };
}
