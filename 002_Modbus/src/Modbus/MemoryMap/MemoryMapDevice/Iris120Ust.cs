/*
 * Keeps the ИРИС-120 settings table as a static SettingsNew array indexed by Iris120IdUst value,
 * alongside public arrays of Iris120IdUst values grouped under names that cite register ranges.
 * The static constructor builds the table once. It copies IrisBaseUst's table from index 0, points
 * five higher indices at existing IrisBaseUst entries, and creates six new entries at indices 260
 * to 265. GetSetting, GetSettings and GetAddrSetting only read that array, so any slot left
 * unfilled yields null, or 0 as an address. IrisDinUst reuses FastSettings from here by reference.
 */
namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Таблица уставок ИРИС-120 (и ИРИС-DIN). Блоки с теми же именами, что в IrisBaseUst, повторяют
    /// блоки ИРИС-96/Base; блоки, которых там нет (AOS, ETH104, PO_F_USTS, DNAMES) и BTN_DELTA, —
    /// простейшие записи после её 260 индексов. Настоящая карта ИРИС-120 в проект не входит.
    /// </summary>
    public static class Iris120Ust
    {
        /// <summary>
        /// The same array instance is assigned to IrisDinUst.FastSettings, so replacing an element
        /// here changes both. It holds U1n, U2n, I1n, I2n, md and the three btname ids.
        /// </summary>
        public static Iris120IdUst[] FastSettings =
        {
            Iris120IdUst.IRIS120_ID_SET_U1n,
            Iris120IdUst.IRIS120_ID_SET_U2n,
            Iris120IdUst.IRIS120_ID_SET_I1n,
            Iris120IdUst.IRIS120_ID_SET_I2n,
            Iris120IdUst.IRIS120_ID_SET_md,
            Iris120IdUst.IRIS120_ID_SET_btname0,
            Iris120IdUst.IRIS120_ID_SET_btname1,
            Iris120IdUst.IRIS120_ID_SET_btname2,
        };
        /// <summary>
        /// Holds fifteen ids in the same order as the first buffer in IrisNinjaUst.ListBuffersUsts.
        /// The one difference is that SYS_RAS stands in the fourth position, where that buffer has
        /// its dummy.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_0x0300_0x030E =
        {
            Iris120IdUst.IRIS120_ID_SET_SYS_RS485,
            Iris120IdUst.IRIS120_ID_SET_SYS_COLOR,
            Iris120IdUst.IRIS120_ID_SET_SYS_OSC,
            Iris120IdUst.IRIS120_ID_SET_SYS_RAS,
            Iris120IdUst.IRIS120_ID_SET_SYS_time_2,
            Iris120IdUst.IRIS120_ID_SET_SYS_time_lpress,
            Iris120IdUst.IRIS120_ID_SET_SYS_time_dbl,
            Iris120IdUst.IRIS120_ID_SET_SYS_time_dbl2,
            Iris120IdUst.IRIS120_ID_SET_SYS_time_dvr,
            Iris120IdUst.IRIS120_ID_SET_SYS_time_r1,
            Iris120IdUst.IRIS120_ID_SET_SYS_time_r2,
            Iris120IdUst.IRIS120_ID_SET_SYS_DGs,
            Iris120IdUst.IRIS120_ID_SET_SYS_DGt,
            Iris120IdUst.IRIS120_ID_SET_tn,
            Iris120IdUst.IRIS120_ID_SET_tt,
        };
        /// <summary>
        /// Equals part1, then pwd, then part2; the two part arrays below leave pwd out.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_0x0311_0x0328 =
        {
            Iris120IdUst.IRIS120_ID_SET_U2n,
            Iris120IdUst.IRIS120_ID_SET_U2nd,
            Iris120IdUst.IRIS120_ID_SET_I1n,
            Iris120IdUst.IRIS120_ID_SET_I2n,
            Iris120IdUst.IRIS120_ID_SET_pwd,
            Iris120IdUst.IRIS120_ID_SET_md,
            Iris120IdUst.IRIS120_ID_SET_dP,
            Iris120IdUst.IRIS120_ID_SET_f,
        };
        public static Iris120IdUst[] s_pSETTINGS_0x0311_0x0328_part1 =
        {
            Iris120IdUst.IRIS120_ID_SET_U2n,
            Iris120IdUst.IRIS120_ID_SET_U2nd,
            Iris120IdUst.IRIS120_ID_SET_I1n,
            Iris120IdUst.IRIS120_ID_SET_I2n,
        };
        public static Iris120IdUst[] s_pSETTINGS_0x0311_0x0328_part2 =
        {
            Iris120IdUst.IRIS120_ID_SET_md,
            Iris120IdUst.IRIS120_ID_SET_dP,
            Iris120IdUst.IRIS120_ID_SET_f,
        };
        /// <summary>
        /// Holds three ids, m, k and auto, kept apart from the neighbouring arrays that share the
        /// range in their names.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_0x0311_0x03281 =
        {
            Iris120IdUst.IRIS120_ID_SET_m,
            Iris120IdUst.IRIS120_ID_SET_k,
            Iris120IdUst.IRIS120_ID_SET_auto,
        };
        /// <summary>
        /// Holds twelve ids, from the two OSCt values through DSP, zero, update, hyst, bright and
        /// tau to OSCd, OSCch, Iinv and tn_type.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_0x0311_0x03282 =
        {
            Iris120IdUst.IRIS120_ID_SET_OSCt_a,
            Iris120IdUst.IRIS120_ID_SET_OSCt,
            Iris120IdUst.IRIS120_ID_SET_DSP,
            Iris120IdUst.IRIS120_ID_SET_zero,
            Iris120IdUst.IRIS120_ID_SET_update,
            Iris120IdUst.IRIS120_ID_SET_hyst,
            Iris120IdUst.IRIS120_ID_SET_bright,
            Iris120IdUst.IRIS120_ID_SET_tau,
            Iris120IdUst.IRIS120_ID_SET_OSCd,
            Iris120IdUst.IRIS120_ID_SET_OSCch,
            Iris120IdUst.IRIS120_ID_SET_Iinv,
            Iris120IdUst.IRIS120_ID_SET_tn_type,
        };
        /// <summary>
        /// Holds seven ids, with one dummy between d_ic3 and BLINK_INDICATOR; the dummy keeps
        /// BLINK_INDICATOR at position 6 of the list.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_0x0330_0x0338 =
        {
            Iris120IdUst.IRIS120_ID_SET_d_m,
            Iris120IdUst.IRIS120_ID_SET_d_c,
            Iris120IdUst.IRIS120_ID_SET_d_ic1,
            Iris120IdUst.IRIS120_ID_SET_d_ic2,
            Iris120IdUst.IRIS120_ID_SET_d_ic3,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_BLINK_INDICATOR,
        };
        public static Iris120IdUst[] s_pSETTINGS_0x0330_0x03381 =
        {
            Iris120IdUst.IRIS120_ID_SET_i_stp1,
            Iris120IdUst.IRIS120_ID_SET_i_stp2,
        };
        /// <summary>
        /// Holds nine ids: four u_stp values followed by five d_uc values.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_0x033C_0x0344 =
        {
            Iris120IdUst.IRIS120_ID_SET_u_stp1,
            Iris120IdUst.IRIS120_ID_SET_u_stp2,
            Iris120IdUst.IRIS120_ID_SET_u_stp3,
            Iris120IdUst.IRIS120_ID_SET_u_stp4,
            Iris120IdUst.IRIS120_ID_SET_d_uc1,
            Iris120IdUst.IRIS120_ID_SET_d_uc2,
            Iris120IdUst.IRIS120_ID_SET_d_uc3,
            Iris120IdUst.IRIS120_ID_SET_d_uc4,
            Iris120IdUst.IRIS120_ID_SET_d_uc5,
        };
        /// <summary>
        /// Holds sixteen ids: the prot_60870_5_101 flag, the chAd through ioaL group, three
        /// timeouts and two use* flags interleaved, then four db_* values ending with db_cosFi.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_0x0345_0x034D =
        {
            Iris120IdUst.IRIS120_ID_SET_prot_60870_5_101,
            Iris120IdUst.IRIS120_ID_SET_chAd,
            Iris120IdUst.IRIS120_ID_SET_asduAd,
            Iris120IdUst.IRIS120_ID_SET_chL,
            Iris120IdUst.IRIS120_ID_SET_asduL,
            Iris120IdUst.IRIS120_ID_SET_cotL,
            Iris120IdUst.IRIS120_ID_SET_ioaL,
            Iris120IdUst.IRIS120_ID_SET_acceptTimeout,
            Iris120IdUst.IRIS120_ID_SET_repeatTimeout,
            Iris120IdUst.IRIS120_ID_SET_useSingleCharACK,
            Iris120IdUst.IRIS120_ID_SET_linkTimeout,
            Iris120IdUst.IRIS120_ID_SET_useSpontaneous,
            Iris120IdUst.IRIS120_ID_SET_db_i,
            Iris120IdUst.IRIS120_ID_SET_db_u,
            Iris120IdUst.IRIS120_ID_SET_db_f,
            Iris120IdUst.IRIS120_ID_SET_db_cosFi,
        };
        public static Iris120IdUst[] s_pSETTINGS_0x0357_ =
        {
            Iris120IdUst.IRIS120_ID_SET_101_AOS_type,
            Iris120IdUst.IRIS120_ID_SET_101_backgroundPeriodSec,
            Iris120IdUst.IRIS120_ID_SET_101_timesyncPeriodMin,
        };
        /// <summary>
        /// Holds thirty-two ids in four blocks of eight, one block per output: logic, ttype, rtype,
        /// inv, ttime, rtime, a dummy, and the RS_485_CONTROL_DO id. Output 0 uses unnumbered names
        /// such as DOlogic. The position of a field is 8 × output + its place in the block, so
        /// DO_2_inv sits at 8×2+3 = 19.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_0x0500_0x051f =
        {
            Iris120IdUst.IRIS120_ID_SET_DOlogic,
            Iris120IdUst.IRIS120_ID_SET_DOttype,
            Iris120IdUst.IRIS120_ID_SET_DOrtype,
            Iris120IdUst.IRIS120_ID_SET_DOinv,
            Iris120IdUst.IRIS120_ID_SET_DOttime,
            Iris120IdUst.IRIS120_ID_SET_DOrtime,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_RS_485_CONTROL_DO_0,
            Iris120IdUst.IRIS120_ID_SET_DO_1_logic,
            Iris120IdUst.IRIS120_ID_SET_DO_1_ttype,
            Iris120IdUst.IRIS120_ID_SET_DO_1_rtype,
            Iris120IdUst.IRIS120_ID_SET_DO_1_inv,
            Iris120IdUst.IRIS120_ID_SET_DO_1_ttime,
            Iris120IdUst.IRIS120_ID_SET_DO_1_rtime,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_RS_485_CONTROL_DO_1,
            Iris120IdUst.IRIS120_ID_SET_DO_2_logic,
            Iris120IdUst.IRIS120_ID_SET_DO_2_ttype,
            Iris120IdUst.IRIS120_ID_SET_DO_2_rtype,
            Iris120IdUst.IRIS120_ID_SET_DO_2_inv,
            Iris120IdUst.IRIS120_ID_SET_DO_2_ttime,
            Iris120IdUst.IRIS120_ID_SET_DO_2_rtime,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_RS_485_CONTROL_DO_2,
            Iris120IdUst.IRIS120_ID_SET_DO_3_logic,
            Iris120IdUst.IRIS120_ID_SET_DO_3_ttype,
            Iris120IdUst.IRIS120_ID_SET_DO_3_rtype,
            Iris120IdUst.IRIS120_ID_SET_DO_3_inv,
            Iris120IdUst.IRIS120_ID_SET_DO_3_ttime,
            Iris120IdUst.IRIS120_ID_SET_DO_3_rtime,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_RS_485_CONTROL_DO_3,
        };
        /// <summary>
        /// Holds the four per-output mat ids. PO_DO_0_mat also appears in
        /// s_pSETTINGS_380_38E_PO_OSC_DI_RESET.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_PO_DO_MAT_DWORDS =
        {
            Iris120IdUst.IRIS120_ID_SET_PO_DO_0_mat,
            Iris120IdUst.IRIS120_ID_SET_PO_DO_1_mat,
            Iris120IdUst.IRIS120_ID_SET_PO_DO_2_mat,
            Iris120IdUst.IRIS120_ID_SET_PO_DO_3_mat,
        };
        /// <summary>
        /// Holds sixteen ids, with dummies at positions 3, 4, 7, 8, 9, 11, 12 and 13 counting from
        /// 0. Each real id therefore keeps a fixed position, for example Umax at 5, 3U0max at 10
        /// and SYS_Uconstmax at 15.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_0x0370_0x037F =
        {
            Iris120IdUst.IRIS120_ID_SET_Imax,
            Iris120IdUst.IRIS120_ID_SET_3I0max,
            Iris120IdUst.IRIS120_ID_SET_Imin,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_Umax,
            Iris120IdUst.IRIS120_ID_SET_Umin,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_3U0max,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_SYS_Iconstmax,
            Iris120IdUst.IRIS120_ID_SET_SYS_Uconstmax,
        };
        /// <summary>
        /// Holds the OSC_ counterparts of the first eleven entries of s_pSETTINGS_0x0370_0x037F,
        /// with dummies in the same places. Position i here matches position i there for every i
        /// below 11.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_PO_OSC =
        {
            Iris120IdUst.IRIS120_ID_SET_OSC_Imax,
            Iris120IdUst.IRIS120_ID_SET_OSC_3I0max,
            Iris120IdUst.IRIS120_ID_SET_OSC_Imin,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_OSC_Umax,
            Iris120IdUst.IRIS120_ID_SET_OSC_Umin,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_OSC_3U0max,
        };
        /// <summary>
        /// Holds four ids named for the serial link: address, speed, parity and stopbits.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_0x03A0_0x03A31 =
        {
            Iris120IdUst.IRIS120_ID_SET_address,
            Iris120IdUst.IRIS120_ID_SET_speed,
            Iris120IdUst.IRIS120_ID_SET_parity,
            Iris120IdUst.IRIS120_ID_SET_stopbits,
        };
        /// <summary>
        /// Holds three ids: time_bt_min, bt_off and OSC_length.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_0x03A0_0x03A32 =
        {
            Iris120IdUst.IRIS120_ID_SET_time_bt_min,
            Iris120IdUst.IRIS120_ID_SET_bt_off,
            Iris120IdUst.IRIS120_ID_SET_OSC_length,
        };
        /// <summary>
        /// Holds the same three btname ids that end FastSettings.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_0x03D0_0x03D4 =
        {
            Iris120IdUst.IRIS120_ID_SET_btname0,
            Iris120IdUst.IRIS120_ID_SET_btname1,
            Iris120IdUst.IRIS120_ID_SET_btname2,
        };
        /// <summary>
        /// Holds eight ids: VIEWS_ENABLED, the six user_view ids numbered 0 to 5, then
        /// MENU_AUTOROLL.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_USER_VIEW_0x0540_0x0547 =
        {
            Iris120IdUst.IRIS120_ID_SET_VIEWS_ENABLED,
            Iris120IdUst.IRIS120_ID_SET_user_view0,
            Iris120IdUst.IRIS120_ID_SET_user_view1,
            Iris120IdUst.IRIS120_ID_SET_user_view2,
            Iris120IdUst.IRIS120_ID_SET_user_view3,
            Iris120IdUst.IRIS120_ID_SET_user_view4,
            Iris120IdUst.IRIS120_ID_SET_user_view5,
            Iris120IdUst.IRIS120_ID_SET_MENU_AUTOROLL,
        };
        /// <summary>
        /// Holds twelve ids: CLEARBUF and TIMEZONE, then five db_*_rel values, then their five
        /// _flag ids in the same order (i, u, f, power, cosfi). Each value and its flag are five
        /// positions apart, for example db_u_rel at 3 and db_u_rel_flag at 8.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_101_0x0520_0x052B =
        {
            Iris120IdUst.IRIS120_ID_SET_101_CLEARBUF,
            Iris120IdUst.IRIS120_ID_SET_101_TIMEZONE,
            Iris120IdUst.IRIS120_ID_SET_101_db_i_rel,
            Iris120IdUst.IRIS120_ID_SET_101_db_u_rel,
            Iris120IdUst.IRIS120_ID_SET_101_db_f_rel,
            Iris120IdUst.IRIS120_ID_SET_101_db_power_rel,
            Iris120IdUst.IRIS120_ID_SET_101_db_cosfi_rel,
            Iris120IdUst.IRIS120_ID_SET_101_db_i_rel_flag,
            Iris120IdUst.IRIS120_ID_SET_101_db_u_rel_flag,
            Iris120IdUst.IRIS120_ID_SET_101_db_f_rel_flag,
            Iris120IdUst.IRIS120_ID_SET_101_db_power_rel_flag,
            Iris120IdUst.IRIS120_ID_SET_101_db_cosfi_rel_flag,
        };
        /// <summary>
        /// Holds twenty-nine ids, with a single dummy at position 1 between I2max and U2max.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_PO_DWORDLEN =
        {
            Iris120IdUst.IRIS120_ID_SET_I2max,
            Iris120IdUst.IRIS120_ID_SET_dummy,
            Iris120IdUst.IRIS120_ID_SET_U2max,
            Iris120IdUst.IRIS120_ID_SET_Pmax,
            Iris120IdUst.IRIS120_ID_SET_Pmin,
            Iris120IdUst.IRIS120_ID_SET_Qmax,
            Iris120IdUst.IRIS120_ID_SET_Qmin,
            Iris120IdUst.IRIS120_ID_SET_Smax,
            Iris120IdUst.IRIS120_ID_SET_Smin,
            Iris120IdUst.IRIS120_ID_SET_OSC_I2max,
            Iris120IdUst.IRIS120_ID_SET_OSC_DImax,
            Iris120IdUst.IRIS120_ID_SET_OSC_U2max,
            Iris120IdUst.IRIS120_ID_SET_OSC_Pmax,
            Iris120IdUst.IRIS120_ID_SET_OSC_Pmin,
            Iris120IdUst.IRIS120_ID_SET_OSC_Qmax,
            Iris120IdUst.IRIS120_ID_SET_OSC_Qmin,
            Iris120IdUst.IRIS120_ID_SET_OSC_Smax,
            Iris120IdUst.IRIS120_ID_SET_OSC_Smin,
            Iris120IdUst.IRIS120_ID_SET_OSC_DUmax,
            Iris120IdUst.IRIS120_ID_SET_OSC_DI2max,
            Iris120IdUst.IRIS120_ID_SET_OSC_D3I0max,
            Iris120IdUst.IRIS120_ID_SET_zero_I,
            Iris120IdUst.IRIS120_ID_SET_zero_U,
            Iris120IdUst.IRIS120_ID_SET_zero_I2,
            Iris120IdUst.IRIS120_ID_SET_zero_3I0,
            Iris120IdUst.IRIS120_ID_SET_OSC_cosFi,
            Iris120IdUst.IRIS120_ID_SET_OSC_cosFi_v,
            Iris120IdUst.IRIS120_ID_SET_DO_cosFi,
            Iris120IdUst.IRIS120_ID_SET_DO_cosFi_v,
        };
        /// <summary>
        /// Holds forty-eight ids. The first 42 cover fourteen quantities from Imax to Smin, each
        /// listed for outputs 1, 2 and 3 in turn, so the index is 3 × quantity + (output − 1);
        /// DO_2_Umax, quantity 3, sits at 3×3+1 = 10. The last six switch to grouping by output:
        /// cosFi then cosFi_v for output 1, then 2, then 3.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_PO_DOS_DWORDLEN =
        {
            Iris120IdUst.IRIS120_ID_SET_DO_1_Imax,
            Iris120IdUst.IRIS120_ID_SET_DO_2_Imax,
            Iris120IdUst.IRIS120_ID_SET_DO_3_Imax,
            Iris120IdUst.IRIS120_ID_SET_DO_1_3I0max,
            Iris120IdUst.IRIS120_ID_SET_DO_2_3I0max,
            Iris120IdUst.IRIS120_ID_SET_DO_3_3I0max,
            Iris120IdUst.IRIS120_ID_SET_DO_1_Imin,
            Iris120IdUst.IRIS120_ID_SET_DO_2_Imin,
            Iris120IdUst.IRIS120_ID_SET_DO_3_Imin,
            Iris120IdUst.IRIS120_ID_SET_DO_1_Umax,
            Iris120IdUst.IRIS120_ID_SET_DO_2_Umax,
            Iris120IdUst.IRIS120_ID_SET_DO_3_Umax,
            Iris120IdUst.IRIS120_ID_SET_DO_1_Umin,
            Iris120IdUst.IRIS120_ID_SET_DO_2_Umin,
            Iris120IdUst.IRIS120_ID_SET_DO_3_Umin,
            Iris120IdUst.IRIS120_ID_SET_DO_1_3U0max,
            Iris120IdUst.IRIS120_ID_SET_DO_2_3U0max,
            Iris120IdUst.IRIS120_ID_SET_DO_3_3U0max,
            Iris120IdUst.IRIS120_ID_SET_DO_1_I2max,
            Iris120IdUst.IRIS120_ID_SET_DO_2_I2max,
            Iris120IdUst.IRIS120_ID_SET_DO_3_I2max,
            Iris120IdUst.IRIS120_ID_SET_DO_1_U2max,
            Iris120IdUst.IRIS120_ID_SET_DO_2_U2max,
            Iris120IdUst.IRIS120_ID_SET_DO_3_U2max,
            Iris120IdUst.IRIS120_ID_SET_DO_1_Pmax,
            Iris120IdUst.IRIS120_ID_SET_DO_2_Pmax,
            Iris120IdUst.IRIS120_ID_SET_DO_3_Pmax,
            Iris120IdUst.IRIS120_ID_SET_DO_1_Pmin,
            Iris120IdUst.IRIS120_ID_SET_DO_2_Pmin,
            Iris120IdUst.IRIS120_ID_SET_DO_3_Pmin,
            Iris120IdUst.IRIS120_ID_SET_DO_1_Qmax,
            Iris120IdUst.IRIS120_ID_SET_DO_2_Qmax,
            Iris120IdUst.IRIS120_ID_SET_DO_3_Qmax,
            Iris120IdUst.IRIS120_ID_SET_DO_1_Qmin,
            Iris120IdUst.IRIS120_ID_SET_DO_2_Qmin,
            Iris120IdUst.IRIS120_ID_SET_DO_3_Qmin,
            Iris120IdUst.IRIS120_ID_SET_DO_1_Smax,
            Iris120IdUst.IRIS120_ID_SET_DO_2_Smax,
            Iris120IdUst.IRIS120_ID_SET_DO_3_Smax,
            Iris120IdUst.IRIS120_ID_SET_DO_1_Smin,
            Iris120IdUst.IRIS120_ID_SET_DO_2_Smin,
            Iris120IdUst.IRIS120_ID_SET_DO_3_Smin,
            Iris120IdUst.IRIS120_ID_SET_DO_1_cosFi,
            Iris120IdUst.IRIS120_ID_SET_DO_1_cosFi_v,
            Iris120IdUst.IRIS120_ID_SET_DO_2_cosFi,
            Iris120IdUst.IRIS120_ID_SET_DO_2_cosFi_v,
            Iris120IdUst.IRIS120_ID_SET_DO_3_cosFi,
            Iris120IdUst.IRIS120_ID_SET_DO_3_cosFi_v,
        };
        /// <summary>
        /// Holds eight ids: two OSC mat ids, PO_DO_0_mat, then reset ids for MAX and for outputs 1,
        /// 2 and 3. DO_0_reset comes last, not first.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_380_38E_PO_OSC_DI_RESET =
        {
            Iris120IdUst.IRIS120_ID_SET_PO_OSCmat,
            Iris120IdUst.IRIS120_ID_SET_OSCmatDi,
            Iris120IdUst.IRIS120_ID_SET_PO_DO_0_mat,
            Iris120IdUst.IRIS120_ID_SET_MAX_reset,
            Iris120IdUst.IRIS120_ID_SET_DO_1_reset,
            Iris120IdUst.IRIS120_ID_SET_DO_2_reset,
            Iris120IdUst.IRIS120_ID_SET_DO_3_reset,
            Iris120IdUst.IRIS120_ID_SET_DO_0_reset,
        };
        /// <summary>
        /// Holds three ids: INDICATION_MODULE, INDICATION_CLIENT_MODBUS_ADDR and PCLOG_ENABLED.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_INDICATION_MODULE =
        {
            Iris120IdUst.IRIS120_ID_SET_INDICATION_MODULE,
            Iris120IdUst.IRIS120_ID_SET_INDICATION_CLIENT_MODBUS_ADDR,
            Iris120IdUst.IRIS120_ID_SET_PCLOG_ENABLED,
        };
        /// <summary>
        /// Holds fourteen ids, mostly SYS_ values, with Pzero placed between SYS_Pcomp and
        /// SYS_DEV_FUNC_TYPE.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_0x03B0_0x03BD =
        {
            Iris120IdUst.IRIS120_ID_SET_SYS_size,
            Iris120IdUst.IRIS120_ID_SET_SYS_power,
            Iris120IdUst.IRIS120_ID_SET_SYS_dinCount,
            Iris120IdUst.IRIS120_ID_SET_SYS_doutCount,
            Iris120IdUst.IRIS120_ID_SET_SYS_analogCount,
            Iris120IdUst.IRIS120_ID_SET_SYS_special,
            Iris120IdUst.IRIS120_ID_SET_SYS_Tcomp,
            Iris120IdUst.IRIS120_ID_SET_SYS_sec_sign,
            Iris120IdUst.IRIS120_ID_SET_SYS_ADCcomp,
            Iris120IdUst.IRIS120_ID_SET_SYS_Icount,
            Iris120IdUst.IRIS120_ID_SET_SYS_Ucount,
            Iris120IdUst.IRIS120_ID_SET_SYS_Pcomp,
            Iris120IdUst.IRIS120_ID_SET_Pzero,
            Iris120IdUst.IRIS120_ID_SET_SYS_DEV_FUNC_TYPE,
        };
        /// <summary>
        /// This array and the three below hold one or two ids each: AOS_type, dname0, ETH104_ip,
        /// and Fmax with Fmin.
        /// </summary>
        public static Iris120IdUst[] s_pSETTINGS_AOS_0x0530 =
        {
            Iris120IdUst.IRIS120_ID_SET_AOS_type,
        };
        public static Iris120IdUst[] s_pSETTINGS_DNAMES =
        {
            Iris120IdUst.IRIS120_ID_SET_dname0,
        };
        public static Iris120IdUst[] s_pSETTINGS_ETH104 =
        {
            Iris120IdUst.IRIS120_ID_SET_ETH104_ip,
        };
        public static Iris120IdUst[] s_pSETTINGS_PO_F_USTS =
        {
            Iris120IdUst.IRIS120_ID_SET_Fmax,
            Iris120IdUst.IRIS120_ID_SET_Fmin,
        };

        /// <summary>
        /// Индекс — значение Iris120IdUst; записи с индексами ИРИС-96/Base взяты из IrisBaseUst.
        /// </summary>
        private static SettingsNew[] AddrToUst = new SettingsNew[476];

        /// <summary>
        /// Indexes directly by the enum's numeric value. An id of 476 or more throws
        /// IndexOutOfRangeException, and an unfilled slot returns null.
        /// </summary>
        public static SettingsNew GetSetting(Iris120IdUst id)
        {
            return AddrToUst[(int)id];
        }

        /// <summary>
        /// Does the same lookup for a raw integer, with no check that it names a defined
        /// Iris120IdUst value; a negative value throws.
        /// </summary>
        public static SettingsNew GetSetting(int id)
        {
            return AddrToUst[id];
        }

        /// <summary>
        /// Returns the live table, not a copy, so writing into it changes what every later
        /// GetSetting call returns.
        /// </summary>
        public static SettingsNew[] GetSettings()
        {
            return AddrToUst;
        }

        /// <summary>
        /// 0 для идентификатора без записи.
        /// </summary>
        public static ushort GetAddrSetting(Iris120IdUst id)
        {
            // An id outside 0 to 475 still throws, because the array is indexed before ?. applies.
            return AddrToUst[(int)id]?.AddrMb ?? 0;
        }

        /// <summary>
        /// Order matters here. The copy runs first, and the assignments below overwrite or extend
        /// slots after it. If IrisBaseUst's table reached past index 260, its values at the slots
        /// set below would be replaced. If it were longer than 476 entries, CopyTo would throw
        /// ArgumentException.
        /// </summary>
        static Iris120Ust()
        {
            IrisBaseUst.GetSettings().CopyTo(AddrToUst, 0);
            // These five slots hold the very SettingsNew objects stored at IrisBaseUst indices
            // 128, 233, 253, 254 and 255; SettingsNew is a reference type, as the ?. in
            // GetAddrSetting requires. A change to byteSize or any other member made through
            // either table shows in both.
            AddrToUst[266] = IrisBaseUst.GetSetting(128);
            AddrToUst[279] = IrisBaseUst.GetSetting(233);
            AddrToUst[299] = IrisBaseUst.GetSetting(253);
            AddrToUst[300] = IrisBaseUst.GetSetting(254);
            AddrToUst[301] = IrisBaseUst.GetSetting(255);
            // The new entries start here, at 0x530, and this one leaves byteSize as the
            // constructor sets it.
            AddrToUst[260] = new SettingsNew(0x530, 0, 1, 1, 0x01);
            AddrToUst[261] = new SettingsNew(0x560, 0, 0x7fffffff, 1, 0x01) { byteSize = 4 };
            AddrToUst[262] = new SettingsNew(0x570, 4000, 7000, 1, 0x01) { byteSize = 4 };
            // 0x570 and 0x572 are two apart, the width of one four-byte entry counted in 16-bit
            // Modbus registers.
            AddrToUst[263] = new SettingsNew(0x572, 4000, 7000, 1, 0x01) { byteSize = 4 };
            AddrToUst[264] = new SettingsNew(0x580, 0, 0x0FFFFFFF, 1, 0x01) { byteSize = 4 };
            AddrToUst[265] = new SettingsNew(0x590, 0, 100, 1, 0x01);
        }
    }
}
