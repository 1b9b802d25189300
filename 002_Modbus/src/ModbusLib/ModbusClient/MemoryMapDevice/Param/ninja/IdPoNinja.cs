namespace ModbusLib.ModbusClient.MemoryMapDevice.Param.ninja
{
    /// <summary>
    /// Members count from zero; the first four are the real trigger settings.
    /// </summary>
    public enum IdPoNinja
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
        /// PO_REAL_COUNT is 4, the number of settings before the telecontrol and input entries.
        /// </summary>
        PO_REAL_COUNT,
        /// <summary>
        /// PO_TELEUPR shares value 4 with PO_REAL_COUNT, so PO_DI1 through PO_DI8 take 5 to 12.
        /// </summary>
        PO_TELEUPR = PO_REAL_COUNT,
        /// <summary> Дискретный вход 1 </summary>
        PO_DI1,
        /// <summary> Дискретный вход 2 </summary>
        PO_DI2,
        /// <summary> Дискретный вход 3 </summary>
        PO_DI3,
        /// <summary> Дискретный вход 4 </summary>
        PO_DI4,
        /// <summary> Дискретный вход 5 </summary>
        PO_DI5,
        /// <summary> Дискретный вход 6 </summary>
        PO_DI6,
        /// <summary> Дискретный вход 7 </summary>
        PO_DI7,
        /// <summary> Дискретный вход 8 </summary>
        PO_DI8,
        /// <summary>
        /// PO_COUNT is 13, covering the real settings, PO_TELEUPR and eight discrete inputs.
        /// </summary>
        PO_COUNT
    }
}
