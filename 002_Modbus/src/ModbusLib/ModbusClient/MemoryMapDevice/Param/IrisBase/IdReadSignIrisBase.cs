/*
 * Numbers thirteen measurement identifiers 0 to 12, so IrisBase_ID_MEASURE_COUNT is 13, and the
 * dummy member is an alias of the same value 13.
 */
namespace ModbusLib.ModbusClient.MemoryMapDevice.Param.IrisBase
{
    public enum IdReadSignIrisBase
    {
        IrisBase_ID_MEASURE_id1,
        IrisBase_ID_MEASURE_id2,
        IrisBase_ID_MEASURE_ud1,
        IrisBase_ID_MEASURE_ud2,
        IrisBase_ID_MEASURE_f,
        IrisBase_ID_MEASURE_i1,
        IrisBase_ID_MEASURE_i2,
        IrisBase_ID_MEASURE_u1,
        IrisBase_ID_MEASURE_u2,
        IrisBase_ID_MEASURE_I1,
        IrisBase_ID_MEASURE_I2,
        IrisBase_ID_MEASURE_U1,
        IrisBase_ID_MEASURE_U2,

        /// <summary>
        /// Keep COUNT after the last measurement, because inserting one above it raises COUNT and
        /// the dummy alias together.
        /// </summary>
        IrisBase_ID_MEASURE_COUNT,
        /// <summary>Требуется только на случай если по ошибке передали 255 - пока пусть будет определен. </summary>
        IrisBase_ID_MEASURE_dummy = IrisBase_ID_MEASURE_COUNT
    }
}
