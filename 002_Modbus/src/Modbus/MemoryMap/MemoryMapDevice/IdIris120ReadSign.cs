/*
 * Numbers IRIS120 measured quantities by declaration order from 0, so each value is a position and
 * COUNT, last, gives the number of quantities. The suffixes appear in the same order as in the
 * IVA, IRIS_BASE and IRISDIN ReadSign enums, so equal suffixes get equal values.
 */
namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Перечисление для показателей счетчика Ирис-120
    /// </summary>
    public enum IdIris120ReadSign
    {
        IRIS120_ID_MEASURE_id1 = 0,
        IRIS120_ID_MEASURE_id2,
        IRIS120_ID_MEASURE_id3,
        IRIS120_ID_MEASURE_ud1,
        IRIS120_ID_MEASURE_ud2,
        IRIS120_ID_MEASURE_ud3,
        IRIS120_ID_MEASURE_f,
        /// <summary>
        /// The ten _f members run from ia_f at 7 to 3u0_f at 16. They come before the plain block,
        /// which runs from ia at 17 to 3i0 at 28.
        /// </summary>
        IRIS120_ID_MEASURE_ia_f,
        IRIS120_ID_MEASURE_ib_f,
        IRIS120_ID_MEASURE_ic_f,
        IRIS120_ID_MEASURE_ua_f,
        IRIS120_ID_MEASURE_ub_f,
        IRIS120_ID_MEASURE_uc_f,
        IRIS120_ID_MEASURE_uab_f,
        IRIS120_ID_MEASURE_ubc_f,
        IRIS120_ID_MEASURE_uca_f,
        IRIS120_ID_MEASURE_3u0_f,
        IRIS120_ID_MEASURE_ia,
        IRIS120_ID_MEASURE_ib,
        IRIS120_ID_MEASURE_ib_r,
        IRIS120_ID_MEASURE_ic,
        IRIS120_ID_MEASURE_ua,
        IRIS120_ID_MEASURE_ub,
        IRIS120_ID_MEASURE_uc,
        IRIS120_ID_MEASURE_uab,
        IRIS120_ID_MEASURE_ubc,
        IRIS120_ID_MEASURE_uca,
        IRIS120_ID_MEASURE_3u0,
        IRIS120_ID_MEASURE_3i0,
        /// <summary>
        /// Averaged members do not follow the order of the plain ones: ia_av is 29 and ic_av is 30,
        /// but ib_av comes only at 43, after the power members.
        /// </summary>
        IRIS120_ID_MEASURE_ia_av,
        IRIS120_ID_MEASURE_ic_av,
        IRIS120_ID_MEASURE_3u0_av,
        IRIS120_ID_MEASURE_uab_av,
        IRIS120_ID_MEASURE_ubc_av,
        IRIS120_ID_MEASURE_f_av,
        IRIS120_ID_MEASURE_p,
        IRIS120_ID_MEASURE_q,
        IRIS120_ID_MEASURE_s,
        IRIS120_ID_MEASURE_cosFi,
        IRIS120_ID_MEASURE_p_av,
        IRIS120_ID_MEASURE_q_av,
        IRIS120_ID_MEASURE_s_av,
        IRIS120_ID_MEASURE_cosFi_av,
        IRIS120_ID_MEASURE_ib_av,
        IRIS120_ID_MEASURE_ib_r_av,
        IRIS120_ID_MEASURE_ua_av,
        IRIS120_ID_MEASURE_ub_av,
        IRIS120_ID_MEASURE_uc_av,
        IRIS120_ID_MEASURE_uca_av,
        IRIS120_ID_MEASURE_id1_av,
        IRIS120_ID_MEASURE_id2_av,
        IRIS120_ID_MEASURE_id3_av,
        IRIS120_ID_MEASURE_ud1_av,
        IRIS120_ID_MEASURE_ud2_av,
        IRIS120_ID_MEASURE_ud3_av,
        IRIS120_ID_MEASURE_3i0_av,
        IRIS120_ID_MEASURE_i2_av,
        IRIS120_ID_MEASURE_u2_av,
        /// <summary>
        /// COUNT is 58, one past u2_av at 57. Adding a member before it shifts COUNT and every
        /// later value.
        /// </summary>
        IRIS120_ID_MEASURE_COUNT
    };
}
