namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Перечисление для индексов счетчиков ИВА
    /// </summary>
    public enum IdCounter
    {
        /// <summary>
        /// Members are used as array indexes from 0. The final COUNT member, 6, gives the number of
        /// counters and must stay last.
        /// </summary>
        IVA_ID_COUNTER_P1 = 0,
        IVA_ID_COUNTER_P2,
        IVA_ID_COUNTER_Q1,
        IVA_ID_COUNTER_Q2,
        IVA_ID_COUNTER_S1,
        IVA_ID_COUNTER_S2,
        IVA_ID_COUNTER_COUNT,
    };
}
