/*
 * Numbers IRISDIN measured quantities by declaration order from 0; COUNT comes last and equals the
 * number of members before it. The suffix sequence matches the other three ReadSign enums in this
 * namespace, so a value names the same quantity in each.
 */
namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Перечисление для показателей счетчика Ирис-DIN
    /// </summary>
    public enum IdIrisDinReadSign
    {
        IRISDIN_ID_MEASURE_id1 = 0,
        IRISDIN_ID_MEASURE_id2,
        IRISDIN_ID_MEASURE_id3,
        IRISDIN_ID_MEASURE_ud1,
        IRISDIN_ID_MEASURE_ud2,
        IRISDIN_ID_MEASURE_ud3,
        IRISDIN_ID_MEASURE_f,
        /// <summary>
        /// The _f members take 7 to 16, and the plain ia to 3i0 block follows from 17 to 28.
        /// </summary>
        IRISDIN_ID_MEASURE_ia_f,
        IRISDIN_ID_MEASURE_ib_f,
        IRISDIN_ID_MEASURE_ic_f,
        IRISDIN_ID_MEASURE_ua_f,
        IRISDIN_ID_MEASURE_ub_f,
        IRISDIN_ID_MEASURE_uc_f,
        IRISDIN_ID_MEASURE_uab_f,
        IRISDIN_ID_MEASURE_ubc_f,
        IRISDIN_ID_MEASURE_uca_f,
        IRISDIN_ID_MEASURE_3u0_f,
        IRISDIN_ID_MEASURE_ia,
        IRISDIN_ID_MEASURE_ib,
        IRISDIN_ID_MEASURE_ib_r,
        IRISDIN_ID_MEASURE_ic,
        IRISDIN_ID_MEASURE_ua,
        IRISDIN_ID_MEASURE_ub,
        IRISDIN_ID_MEASURE_uc,
        IRISDIN_ID_MEASURE_uab,
        IRISDIN_ID_MEASURE_ubc,
        IRISDIN_ID_MEASURE_uca,
        IRISDIN_ID_MEASURE_3u0,
        IRISDIN_ID_MEASURE_3i0,
        /// <summary>
        /// Only ia, ic, 3u0, uab, ubc and f are averaged here (29 to 34). The other averages,
        /// starting with ib_av at 43, come after the power members at 35 to 42.
        /// </summary>
        IRISDIN_ID_MEASURE_ia_av,
        IRISDIN_ID_MEASURE_ic_av,
        IRISDIN_ID_MEASURE_3u0_av,
        IRISDIN_ID_MEASURE_uab_av,
        IRISDIN_ID_MEASURE_ubc_av,
        IRISDIN_ID_MEASURE_f_av,
        IRISDIN_ID_MEASURE_p,
        IRISDIN_ID_MEASURE_q,
        IRISDIN_ID_MEASURE_s,
        IRISDIN_ID_MEASURE_cosFi,
        IRISDIN_ID_MEASURE_p_av,
        IRISDIN_ID_MEASURE_q_av,
        IRISDIN_ID_MEASURE_s_av,
        IRISDIN_ID_MEASURE_cosFi_av,
        IRISDIN_ID_MEASURE_ib_av,
        IRISDIN_ID_MEASURE_ib_r_av,
        IRISDIN_ID_MEASURE_ua_av,
        IRISDIN_ID_MEASURE_ub_av,
        IRISDIN_ID_MEASURE_uc_av,
        IRISDIN_ID_MEASURE_uca_av,
        IRISDIN_ID_MEASURE_id1_av,
        IRISDIN_ID_MEASURE_id2_av,
        IRISDIN_ID_MEASURE_id3_av,
        IRISDIN_ID_MEASURE_ud1_av,
        IRISDIN_ID_MEASURE_ud2_av,
        IRISDIN_ID_MEASURE_ud3_av,
        IRISDIN_ID_MEASURE_3i0_av,
        IRISDIN_ID_MEASURE_i2_av,
        IRISDIN_ID_MEASURE_u2_av,
        /// <summary>
        /// COUNT is 58; moving or inserting any member changes the values of every member after it.
        /// </summary>
        IRISDIN_ID_MEASURE_COUNT
    };
}
