/*
 * Gives each IRIS_BASE measured quantity its position as its value, starting at id1 = 0. The
 * suffix order is the same as in the IRIS120, IRISDIN and IVA ReadSign enums, so the same quantity
 * has the same number in each.
 */
namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Перечисление для показателей счетчика Ирис-полной
    /// </summary>
    public enum IdIrisBaseReadSign
    {
        IRIS_BASE_ID_MEASURE_id1 = 0,
        IRIS_BASE_ID_MEASURE_id2,
        IRIS_BASE_ID_MEASURE_id3,
        IRIS_BASE_ID_MEASURE_ud1,
        IRIS_BASE_ID_MEASURE_ud2,
        IRIS_BASE_ID_MEASURE_ud3,
        IRIS_BASE_ID_MEASURE_f,
        IRIS_BASE_ID_MEASURE_ia_f,
        IRIS_BASE_ID_MEASURE_ib_f,
        IRIS_BASE_ID_MEASURE_ic_f,
        IRIS_BASE_ID_MEASURE_ua_f,
        IRIS_BASE_ID_MEASURE_ub_f,
        IRIS_BASE_ID_MEASURE_uc_f,
        IRIS_BASE_ID_MEASURE_uab_f,
        IRIS_BASE_ID_MEASURE_ubc_f,
        IRIS_BASE_ID_MEASURE_uca_f,
        IRIS_BASE_ID_MEASURE_3u0_f,
        /// <summary>
        /// The plain block starts here at 17, just after the ten _f members that end with 3u0_f at
        /// 16. Note that ib_r at 19 sits between ib and ic.
        /// </summary>
        IRIS_BASE_ID_MEASURE_ia,
        IRIS_BASE_ID_MEASURE_ib,
        IRIS_BASE_ID_MEASURE_ib_r,
        IRIS_BASE_ID_MEASURE_ic,
        IRIS_BASE_ID_MEASURE_ua,
        IRIS_BASE_ID_MEASURE_ub,
        IRIS_BASE_ID_MEASURE_uc,
        IRIS_BASE_ID_MEASURE_uab,
        IRIS_BASE_ID_MEASURE_ubc,
        IRIS_BASE_ID_MEASURE_uca,
        IRIS_BASE_ID_MEASURE_3u0,
        IRIS_BASE_ID_MEASURE_3i0,
        IRIS_BASE_ID_MEASURE_ia_av,
        IRIS_BASE_ID_MEASURE_ic_av,
        IRIS_BASE_ID_MEASURE_3u0_av,
        IRIS_BASE_ID_MEASURE_uab_av,
        IRIS_BASE_ID_MEASURE_ubc_av,
        IRIS_BASE_ID_MEASURE_f_av,
        /// <summary>
        /// Power members p, q, s and cosFi take 35 to 38, and their averages take 39 to 42. Because
        /// these come first, ib_av is only 43 and does not follow ia_av (29).
        /// </summary>
        IRIS_BASE_ID_MEASURE_p,
        IRIS_BASE_ID_MEASURE_q,
        IRIS_BASE_ID_MEASURE_s,
        IRIS_BASE_ID_MEASURE_cosFi,
        IRIS_BASE_ID_MEASURE_p_av,
        IRIS_BASE_ID_MEASURE_q_av,
        IRIS_BASE_ID_MEASURE_s_av,
        IRIS_BASE_ID_MEASURE_cosFi_av,
        IRIS_BASE_ID_MEASURE_ib_av,
        IRIS_BASE_ID_MEASURE_ib_r_av,
        IRIS_BASE_ID_MEASURE_ua_av,
        IRIS_BASE_ID_MEASURE_ub_av,
        IRIS_BASE_ID_MEASURE_uc_av,
        IRIS_BASE_ID_MEASURE_uca_av,
        IRIS_BASE_ID_MEASURE_id1_av,
        IRIS_BASE_ID_MEASURE_id2_av,
        IRIS_BASE_ID_MEASURE_id3_av,
        IRIS_BASE_ID_MEASURE_ud1_av,
        IRIS_BASE_ID_MEASURE_ud2_av,
        IRIS_BASE_ID_MEASURE_ud3_av,
        IRIS_BASE_ID_MEASURE_3i0_av,
        IRIS_BASE_ID_MEASURE_i2_av,
        IRIS_BASE_ID_MEASURE_u2_av,
        /// <summary>
        /// COUNT is 58 because the members run from 0 to 57. Any insertion before it moves COUNT
        /// and all later values by one.
        /// </summary>
        IRIS_BASE_ID_MEASURE_COUNT
    };
}
