namespace ModbusLib.ModbusClient.MemoryMapDevice.Param.ninja
{
    /// <summary>
    /// Members count from zero, so each ID doubles as an index below NINJA_ID_MEASURE_COUNT.
    /// </summary>
    public enum IdReadSignNinja
    {
        NINJA_ID_MEASURE_id1,
        NINJA_ID_MEASURE_id2,
        NINJA_ID_MEASURE_ud1,
        NINJA_ID_MEASURE_ud2,
        NINJA_ID_MEASURE_f,
        NINJA_ID_MEASURE_i1,
        NINJA_ID_MEASURE_i2,
        NINJA_ID_MEASURE_u1,
        NINJA_ID_MEASURE_u2,
        NINJA_ID_MEASURE_I1,
        NINJA_ID_MEASURE_I2,
        NINJA_ID_MEASURE_U1,
        NINJA_ID_MEASURE_U2,

        /// <summary>
        /// COUNT is 13; adding a measurement before it raises the count and the dummy value with
        /// it.
        /// </summary>
        NINJA_ID_MEASURE_COUNT,

        /// <summary>Требуется только на случай если по ошибке передали 255 - пока пусть будет определен. </summary>
        NINJA_ID_MEASURE_dummy = NINJA_ID_MEASURE_COUNT
    }
}
