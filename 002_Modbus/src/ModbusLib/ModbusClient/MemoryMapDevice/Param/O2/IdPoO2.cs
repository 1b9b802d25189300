namespace ModbusLib.ModbusClient.MemoryMapDevice.Param.O2
{
    /// <summary>
    /// Members count from zero, so each value doubles as an index below PO_COUNT.
    /// </summary>
    public enum IdPoO2
    {
        /// <summary> Нижний предел минимального тока срабатывания ОСЦ (мА) </summary>
        PO_MIN_U_OSC,
        /// <summary> Нижний предел минимального тока срабатывания ОСЦ (А) </summary>
        PO_MIN_I_OSC,
        /// <summary> Верхний предел минимального тока срабатывания ОСЦ (мА) </summary>
        PO_MAX_U_OSC,
        /// <summary> Верхний предел минимального тока срабатывания ОСЦ (А) </summary>
        PO_MAX_I_OSC,
        /// <summary>
        /// PO_COUNT is 4 and stays valid only while it remains the last member.
        /// </summary>
        PO_COUNT,
    }
}
