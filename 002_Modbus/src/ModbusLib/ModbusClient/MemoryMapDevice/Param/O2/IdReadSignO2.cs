namespace ModbusLib.ModbusClient.MemoryMapDevice.Param.O2
{
    /// <summary>
    /// Members count from zero, so each ID doubles as an index below IRISO2_ID_MEASURE_COUNT.
    /// </summary>
    public enum IdReadSignO2
    {
        IRISO2_ID_MEASURE_id1,
        IRISO2_ID_MEASURE_id2,
        IRISO2_ID_MEASURE_ud1,
        IRISO2_ID_MEASURE_ud2,
        IRISO2_ID_MEASURE_f,
        IRISO2_ID_MEASURE_i1,
        IRISO2_ID_MEASURE_i2,
        IRISO2_ID_MEASURE_u1,
        IRISO2_ID_MEASURE_u2,
        IRISO2_ID_MEASURE_I1,
        IRISO2_ID_MEASURE_I2,
        IRISO2_ID_MEASURE_U1,
        IRISO2_ID_MEASURE_U2,

        /// <summary>
        /// COUNT is 13; adding a measurement before it raises the count and the dummy value with
        /// it.
        /// </summary>
        IRISO2_ID_MEASURE_COUNT,
        /// <summary>Требуется только на случай если по ошибке передали 255 - пока пусть будет определен. </summary>
        IRISO2_ID_MEASURE_dummy = IRISO2_ID_MEASURE_COUNT
    }
}
