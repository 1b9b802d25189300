/*
 * Numbers the IVA measured quantities by declaration order from id1 = 0, so a member's value is
 * its position. The suffix order is shared with the IRIS120, IRIS_BASE and IRISDIN ReadSign enums,
 * so equal suffixes carry equal values.
 */
namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Перечисление для показателей счетчика ИВА
    /// </summary>
    public enum IdReadSign
    {
        IVA_ID_MEASURE_id1 = 0,
        IVA_ID_MEASURE_id2,
        IVA_ID_MEASURE_id3,
        IVA_ID_MEASURE_ud1,
        IVA_ID_MEASURE_ud2,
        IVA_ID_MEASURE_ud3,
        IVA_ID_MEASURE_f,
        IVA_ID_MEASURE_ia_f,
        IVA_ID_MEASURE_ib_f,
        IVA_ID_MEASURE_ic_f,
        IVA_ID_MEASURE_ua_f,
        IVA_ID_MEASURE_ub_f,
        IVA_ID_MEASURE_uc_f,
        IVA_ID_MEASURE_uab_f,
        IVA_ID_MEASURE_ubc_f,
        IVA_ID_MEASURE_uca_f,
        IVA_ID_MEASURE_3u0_f,
        /// <summary>
        /// The plain block starts at 17, after the ten _f members (7 to 16). ib_r at 19 is placed
        /// between ib and ic.
        /// </summary>
        IVA_ID_MEASURE_ia,
        IVA_ID_MEASURE_ib,
        IVA_ID_MEASURE_ib_r,
        IVA_ID_MEASURE_ic,
        IVA_ID_MEASURE_ua,
        IVA_ID_MEASURE_ub,
        IVA_ID_MEASURE_uc,
        IVA_ID_MEASURE_uab,
        IVA_ID_MEASURE_ubc,
        IVA_ID_MEASURE_uca,
        IVA_ID_MEASURE_3u0,
        IVA_ID_MEASURE_3i0,
        IVA_ID_MEASURE_ia_av,
        IVA_ID_MEASURE_ic_av,
        IVA_ID_MEASURE_3u0_av,
        IVA_ID_MEASURE_uab_av,
        IVA_ID_MEASURE_ubc_av,
        IVA_ID_MEASURE_f_av,
        IVA_ID_MEASURE_p,
        IVA_ID_MEASURE_q,
        IVA_ID_MEASURE_s,
        IVA_ID_MEASURE_cosFi,
        IVA_ID_MEASURE_p_av,
        IVA_ID_MEASURE_q_av,
        IVA_ID_MEASURE_s_av,
        IVA_ID_MEASURE_cosFi_av,
        IVA_ID_MEASURE_ib_av,
        IVA_ID_MEASURE_ib_r_av,
        /// <summary>
        /// The averages resume here at 43 with ib_av, after the power members and their averages at
        /// 35 to 42, so they are not adjacent to ia_av at 29.
        /// </summary>
        IVA_ID_MEASURE_ua_av,
        IVA_ID_MEASURE_ub_av,
        IVA_ID_MEASURE_uc_av,
        IVA_ID_MEASURE_uca_av,
        IVA_ID_MEASURE_id1_av,
        IVA_ID_MEASURE_id2_av,
        IVA_ID_MEASURE_id3_av,
        IVA_ID_MEASURE_ud1_av,
        IVA_ID_MEASURE_ud2_av,
        IVA_ID_MEASURE_ud3_av,
        IVA_ID_MEASURE_3i0_av,
        IVA_ID_MEASURE_i2_av,
        IVA_ID_MEASURE_u2_av,
        /// <summary>
        /// COUNT is 58 because members run from 0 to 57. Inserting a member before it shifts COUNT
        /// and every later value by one.
        /// </summary>
        IVA_ID_MEASURE_COUNT
    };
}
