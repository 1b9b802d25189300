/*
 * Holds the setting metadata for the device in two forms. Public arrays group setting IDs into
 * batches, and a private 260-slot table maps each ID's integer value to a SettingsNew entry built
 * in the static constructor. GetSetting, GetSettings and GetAddrSetting all index that table
 * directly by the ID value, so an empty slot gives null (or 0 from GetAddrSetting) and a value of
 * 260 or more throws. In several lists an ID's position lines up with the address offsets used in
 * the constructor for that area, with dummy IDs standing in for addresses that have no entry. For
 * example, the first group holds fifteen IDs for the fifteen addresses 0x300 through 0x30E. An ID
 * can sit in more than one list, as FastSettings repeats IDs from the 0x0311 and 0x03D0 groups,
 * and every field is public, static and not readonly, so all callers share one mutable copy.
 */
using System.Runtime.InteropServices.ComTypes;

namespace Modbus.MemoryMap.MemoryMapDevice
{
    /*
     * 1:1 кастинг с публичной частью из IrisBaseSt.hpp
     */
    /// <summary>
    /// Идентификаторы полей устройства, используемых в режиме БС (из IrisBaseSt.hpp)
    /// </summary>
    public static class IrisBaseUst
    {
        /// <summary>
        /// Быстрая установка уставок
        /// </summary>
        public static IrisBaseIdUst[] FastSettings =
            {
                IrisBaseIdUst.IRIS_BASE_ID_SET_U1n, IrisBaseIdUst.IRIS_BASE_ID_SET_U2n,
                IrisBaseIdUst.IRIS_BASE_ID_SET_I1n, IrisBaseIdUst.IRIS_BASE_ID_SET_I2n,
                IrisBaseIdUst.IRIS_BASE_ID_SET_md, IrisBaseIdUst.IRIS_BASE_ID_SET_btname0,
                IrisBaseIdUst.IRIS_BASE_ID_SET_btname1, IrisBaseIdUst.IRIS_BASE_ID_SET_btname2
            };

        /*
         * Прочие ID
         */
        public static IrisBaseIdUst[] s_pSETTINGS_0x0300_0x030E =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_RS485,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_COLOR,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_OSC,

            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_RAS,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_time_2,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_time_lpress,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_time_dbl,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_time_dbl2,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_time_dvr,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_time_r1,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_time_r2,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_DGs,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_DGt,
            IrisBaseIdUst.IRIS_BASE_ID_SET_tn,
            IrisBaseIdUst.IRIS_BASE_ID_SET_tt,
        };
        /// <summary>
        /// Eight IDs. The two part arrays below hold its first four and last three entries in the
        /// same order, so together they cover every ID here except IRIS_BASE_ID_SET_pwd.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_0x0311_0x0328 =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_U2n,
            IrisBaseIdUst.IRIS_BASE_ID_SET_U2nd,
            IrisBaseIdUst.IRIS_BASE_ID_SET_I1n,
            IrisBaseIdUst.IRIS_BASE_ID_SET_I2n,
            IrisBaseIdUst.IRIS_BASE_ID_SET_pwd,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_md,
            IrisBaseIdUst.IRIS_BASE_ID_SET_dP,
            IrisBaseIdUst.IRIS_BASE_ID_SET_f
        };
        /// <summary>
        /// Same four IDs, in the same order, as the start of the eight-ID list above.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_0x0311_0x0328_part1 =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_U2n,
            IrisBaseIdUst.IRIS_BASE_ID_SET_U2nd,
            IrisBaseIdUst.IRIS_BASE_ID_SET_I1n,
            IrisBaseIdUst.IRIS_BASE_ID_SET_I2n
        };
        /// <summary>
        /// Same three IDs, md, dP and f, as the end of the eight-ID list, with pwd left out.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_0x0311_0x0328_part2 =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_md,
            IrisBaseIdUst.IRIS_BASE_ID_SET_dP,
            IrisBaseIdUst.IRIS_BASE_ID_SET_f
        };
        /// <summary>
        /// A separate batch of three IDs that carries the same 0x0311_0x0328 prefix as the lists
        /// around it.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_0x0311_0x03281 =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_m,
            IrisBaseIdUst.IRIS_BASE_ID_SET_k,
            IrisBaseIdUst.IRIS_BASE_ID_SET_auto
        };
        /// <summary>
        /// Twelve IDs under the same prefix. The blank lines only split them visually and have no
        /// effect on the array's contents or order.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_0x0311_0x03282 =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSCt_a,
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSCt,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_DSP,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_zero,
            IrisBaseIdUst.IRIS_BASE_ID_SET_update,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_hyst,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_bright,
            IrisBaseIdUst.IRIS_BASE_ID_SET_tau,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSCd,
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSCch,
            IrisBaseIdUst.IRIS_BASE_ID_SET_Iinv,
            IrisBaseIdUst.IRIS_BASE_ID_SET_tn_type
        };
        /// <summary>
        /// Seven IDs, one of them IRIS_BASE_ID_SET_dummy. In the constructor this range has entries
        /// at 0x330 to 0x334 and 0x336 to 0x338, and none at 0x335.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_0x0330_0x0338 =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_d_m,
            IrisBaseIdUst.IRIS_BASE_ID_SET_d_c,
            IrisBaseIdUst.IRIS_BASE_ID_SET_d_ic1,
            IrisBaseIdUst.IRIS_BASE_ID_SET_d_ic2,
            IrisBaseIdUst.IRIS_BASE_ID_SET_d_ic3,
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            IrisBaseIdUst.IRIS_BASE_ID_SET_BLINK_INDICATOR
        };
        /// <summary>
        /// Two IDs listed apart from the previous group. In that range, only the constructor
        /// entries at 0x337 and 0x338 pass 1000 as their fifth argument.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_0x0330_0x03381 =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_i_stp1,
            IrisBaseIdUst.IRIS_BASE_ID_SET_i_stp2,
        };
        /// <summary>
        /// Nine IDs for the nine addresses 0x33C through 0x344. The constructor fills those
        /// addresses from two slot runs, 0x37 to 0x3A and then 0x30 to 0x34.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_0x033C_0x0344 =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_u_stp1,
            IrisBaseIdUst.IRIS_BASE_ID_SET_u_stp2,
            IrisBaseIdUst.IRIS_BASE_ID_SET_u_stp3,
            IrisBaseIdUst.IRIS_BASE_ID_SET_u_stp4,			
            IrisBaseIdUst.IRIS_BASE_ID_SET_d_uc1,
            IrisBaseIdUst.IRIS_BASE_ID_SET_d_uc2,
            IrisBaseIdUst.IRIS_BASE_ID_SET_d_uc3,
            IrisBaseIdUst.IRIS_BASE_ID_SET_d_uc4,
            IrisBaseIdUst.IRIS_BASE_ID_SET_d_uc5
        };
        /// <summary>
        /// Sixteen IDs in sub-groups of three, four, five and four. The constructor entries after
        /// 0x345 follow each other without gaps up to 0x355, whose entry is four bytes long.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_0x0345_0x034D =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_prot_60870_5_101,
            IrisBaseIdUst.IRIS_BASE_ID_SET_chAd,	
            IrisBaseIdUst.IRIS_BASE_ID_SET_asduAd,
        
            IrisBaseIdUst.IRIS_BASE_ID_SET_chL,	
            IrisBaseIdUst.IRIS_BASE_ID_SET_asduL,
            IrisBaseIdUst.IRIS_BASE_ID_SET_cotL,
            IrisBaseIdUst.IRIS_BASE_ID_SET_ioaL,

            IrisBaseIdUst.IRIS_BASE_ID_SET_acceptTimeout,
            IrisBaseIdUst.IRIS_BASE_ID_SET_repeatTimeout,	
            IrisBaseIdUst.IRIS_BASE_ID_SET_useSingleCharACK,
            IrisBaseIdUst.IRIS_BASE_ID_SET_linkTimeout,
            IrisBaseIdUst.IRIS_BASE_ID_SET_useSpontaneous,	

            IrisBaseIdUst.IRIS_BASE_ID_SET_db_i,
            IrisBaseIdUst.IRIS_BASE_ID_SET_db_u,
            IrisBaseIdUst.IRIS_BASE_ID_SET_db_f,
            IrisBaseIdUst.IRIS_BASE_ID_SET_db_cosFi
        };
        /// <summary>
        /// Three IDs. The constructor's 4-byte entry at 0x355 covers 0x355 and 0x356, so the next
        /// three addresses, 0x357, 0x358 and 0x359, are the ones that follow it.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_0x0357_ =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_101_AOS_type,
            IrisBaseIdUst.IRIS_BASE_ID_SET_101_backgroundPeriodSec,
            IrisBaseIdUst.IRIS_BASE_ID_SET_101_timesyncPeriodMin
        };
        /// <summary>
        /// Thirty-two IDs, one per address from 0x500 to 0x51F, so position k lines up with 0x500 +
        /// k. They form four blocks of eight, and the seventh slot of each block is a dummy. This
        /// matches the constructor, which has no entry at 0x506, 0x50E, 0x516 or 0x51E. Keeping the
        /// dummy in place keeps the eighth ID of each block at offset 7, for example 0x507.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_0x0500_0x051f =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_DOlogic,	
            IrisBaseIdUst.IRIS_BASE_ID_SET_DOttype,			
            IrisBaseIdUst.IRIS_BASE_ID_SET_DOrtype,			
            IrisBaseIdUst.IRIS_BASE_ID_SET_DOinv,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DOttime,			
            IrisBaseIdUst.IRIS_BASE_ID_SET_DOrtime,			
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            IrisBaseIdUst.IRIS_BASE_ID_SET_RS_485_CONTROL_DO_0,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_logic,		
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_ttype,		
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_rtype,		
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_inv,		
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_ttime,		
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_rtime,		
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            IrisBaseIdUst.IRIS_BASE_ID_SET_RS_485_CONTROL_DO_1,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_logic,		
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_ttype,		
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_rtype,		
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_inv,		
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_ttime,		
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_rtime,		
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            IrisBaseIdUst.IRIS_BASE_ID_SET_RS_485_CONTROL_DO_2,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_logic,		
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_ttype,		
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_rtype,		
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_inv,		
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_ttime,		
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_rtime,		
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            IrisBaseIdUst.IRIS_BASE_ID_SET_RS_485_CONTROL_DO_3,
        };
        /// <summary>
        /// Four DWORD IDs, one per block of the list above. The constructor's 4-byte entries at
        /// 0x4A0, 0x4A2, 0x4A4 and 0x4A6 are each assigned right after one block's 0x50x entries
        /// and sit two registers apart.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_PO_DO_MAT_DWORDS =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_PO_DO_0_mat,
            IrisBaseIdUst.IRIS_BASE_ID_SET_PO_DO_1_mat,
            IrisBaseIdUst.IRIS_BASE_ID_SET_PO_DO_2_mat,
            IrisBaseIdUst.IRIS_BASE_ID_SET_PO_DO_3_mat,
        };
        /// <summary>
        /// Sixteen slots for the addresses 0x370 to 0x37F, so position k lines up with 0x370 + k.
        /// As a check, the constructor has entries at 0x370–0x372, 0x375, 0x376, 0x37A, 0x37E and
        /// 0x37F. The dummy positions 3–4, 7–9 and 11–13 are exactly the offsets that have no
        /// entry.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_0x0370_0x037F =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_Imax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_3I0max,
            IrisBaseIdUst.IRIS_BASE_ID_SET_Imin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_Umax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_Umin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_3U0max,
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_Iconstmax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_Uconstmax,
        };
        /// <summary>
        /// Same layout as the list above, moved to 0x390. It has thirteen positions, and the
        /// constructor has entries at 0x390–0x392, 0x395, 0x396 and 0x39A (offset 10), with dummies
        /// at the offsets in between. Nothing follows position 10 here, while the 0x370 list goes
        /// on to 0x37F.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_PO_OSC =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_Imax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_3I0max,
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_Imin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_Umax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_Umin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_3U0max
        };
        /// <summary>
        /// Four IDs for the consecutive addresses 0x3A0 to 0x3A3, which the constructor fills from
        /// slots 0x72 to 0x75.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_0x03A0_0x03A31 =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_address,
            IrisBaseIdUst.IRIS_BASE_ID_SET_speed,
            IrisBaseIdUst.IRIS_BASE_ID_SET_parity,
            IrisBaseIdUst.IRIS_BASE_ID_SET_stopbits
        };
        /// <summary>
        /// Three IDs. The constructor entries that directly follow 0x3A3 are 0x3A4, 0x3A5 and
        /// 0x3A6.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_0x03A0_0x03A32 =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_time_bt_min,
            IrisBaseIdUst.IRIS_BASE_ID_SET_bt_off,
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_length
        };
        /// <summary>
        /// Fourteen IDs. The constructor fills fourteen consecutive addresses here, 0x3B0 through
        /// 0x3BD.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_0x03B0_0x03BA =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_size,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_power,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_dinCount,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_doutCount,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_analogCount,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_special,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_Tcomp,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_sec_sign,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_ADCcomp,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_Icount,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_Ucount,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_Pcomp,
            IrisBaseIdUst.IRIS_BASE_ID_SET_Pzero,
            IrisBaseIdUst.IRIS_BASE_ID_SET_SYS_DEV_FUNC_TYPE
        };
        /// <summary>
        /// Three IDs whose constructor entries are 4 bytes long at 0x3D0, 0x3D2 and 0x3D4, two
        /// 16-bit registers apart. FastSettings repeats the same three IDs at its end.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_0x03D0_0x03D4 =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_btname0,
            IrisBaseIdUst.IRIS_BASE_ID_SET_btname1,
            IrisBaseIdUst.IRIS_BASE_ID_SET_btname2
        };
        /// <summary>
        /// Eight IDs for 0x540 to 0x547. In the constructor those addresses take 0 and 127 as
        /// second and third arguments for the first, 0 and 25 for the next six, and 0 and 10 for
        /// the last.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_USER_VIEW_0x0540_0x0547 =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_VIEWS_ENABLED,
            IrisBaseIdUst.IRIS_BASE_ID_SET_user_view0,
            IrisBaseIdUst.IRIS_BASE_ID_SET_user_view1,
            IrisBaseIdUst.IRIS_BASE_ID_SET_user_view2,
            IrisBaseIdUst.IRIS_BASE_ID_SET_user_view3,
            IrisBaseIdUst.IRIS_BASE_ID_SET_user_view4,
            IrisBaseIdUst.IRIS_BASE_ID_SET_user_view5,
            IrisBaseIdUst.IRIS_BASE_ID_SET_MENU_AUTOROLL,
        };
        /// <summary>
        /// Twelve IDs for 0x520 through 0x52B. In order, the constructor gives these addresses two
        /// entries with 0 and 1, five with 1 and 500, and five with 0 and 1 as second and third
        /// arguments.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_101_0x0520_0x052B =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_101_CLEARBUF,
            IrisBaseIdUst.IRIS_BASE_ID_SET_101_TIMEZONE,
            IrisBaseIdUst.IRIS_BASE_ID_SET_101_db_i_rel,
            IrisBaseIdUst.IRIS_BASE_ID_SET_101_db_u_rel,
            IrisBaseIdUst.IRIS_BASE_ID_SET_101_db_f_rel,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_101_db_power_rel,
            IrisBaseIdUst.IRIS_BASE_ID_SET_101_db_cosfi_rel,
            IrisBaseIdUst.IRIS_BASE_ID_SET_101_db_i_rel_flag,
            IrisBaseIdUst.IRIS_BASE_ID_SET_101_db_u_rel_flag,
            IrisBaseIdUst.IRIS_BASE_ID_SET_101_db_f_rel_flag,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_101_db_power_rel_flag,
            IrisBaseIdUst.IRIS_BASE_ID_SET_101_db_cosfi_rel_flag,
        };
        /// <summary>
        /// Twenty-nine DWORD slots, each two 16-bit registers wide, so position k lines up with
        /// 0x400 + 2k. The dummy at position 1 stands for 0x402, which has no constructor entry, so
        /// the next 4-byte entry starts at 0x404. As a check, the last position, 28, gives 0x400 +
        /// 56 = 0x438, the address of the last entry in that run.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_PO_DWORDLEN =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_I2max,
            IrisBaseIdUst.IRIS_BASE_ID_SET_dummy,
            IrisBaseIdUst.IRIS_BASE_ID_SET_U2max,
            IrisBaseIdUst.IRIS_BASE_ID_SET_Pmax,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_Pmin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_Qmax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_Qmin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_Smax,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_Smin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_I2max,	
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_DImax,	
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_U2max,	
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_Pmax,	
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_Pmin,	
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_Qmax,	
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_Qmin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_Smax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_Smin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_DUmax,	
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_DI2max,	
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_D3I0max,	
            IrisBaseIdUst.IRIS_BASE_ID_SET_zero_I,	
            IrisBaseIdUst.IRIS_BASE_ID_SET_zero_U,	
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_zero_I2,	
            IrisBaseIdUst.IRIS_BASE_ID_SET_zero_3I0,	
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_cosFi,	
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_cosFi_v,	
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_cosFi,	
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_cosFi_v,	
        };
        /// <summary>
        /// Forty-eight DWORD IDs ordered DO_1, DO_2, DO_3 within each quantity, so position k lines
        /// up with 0x440 + 2k. Positions 0, 1 and 2 give 0x440, 0x442 and 0x444, which the
        /// constructor fills from three separate slot runs starting at 0xB3, 0xC3 and 0xD3.
        /// Position 47 gives 0x440 + 94 = 0x49E, the last address of the third run.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_PO_DOS_DWORDLEN =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_Imax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_Imax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_Imax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_3I0max,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_3I0max,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_3I0max,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_Imin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_Imin,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_Imin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_Umax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_Umax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_Umax,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_Umin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_Umin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_Umin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_3U0max,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_3U0max,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_3U0max,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_I2max,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_I2max,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_I2max,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_U2max,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_U2max,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_U2max,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_Pmax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_Pmax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_Pmax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_Pmin,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_Pmin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_Pmin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_Qmax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_Qmax,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_Qmax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_Qmin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_Qmin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_Qmin,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_Smax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_Smax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_Smax,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_Smin,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_Smin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_Smin,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_cosFi,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_cosFi_v,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_cosFi,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_cosFi_v,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_cosFi,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_cosFi_v,
        };
        /// <summary>
        /// Eight DWORD IDs. In the 0x380 area the constructor has 4-byte entries at 0x380, 0x382
        /// and 0x386 through 0x38E, two registers apart, with no entry at 0x384.
        /// IRIS_BASE_ID_SET_PO_DO_0_mat also appears in the four-ID DWORD list above.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_380_38E_PO_OSC_DI_RESET =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_PO_OSCmat,	
            IrisBaseIdUst.IRIS_BASE_ID_SET_OSCmatDi,	
            IrisBaseIdUst.IRIS_BASE_ID_SET_PO_DO_0_mat,
            IrisBaseIdUst.IRIS_BASE_ID_SET_MAX_reset,
            
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_reset,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_reset,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_reset,
            IrisBaseIdUst.IRIS_BASE_ID_SET_DO_0_reset,
        };
        /// <summary>
        /// Three IDs. In the constructor the consecutive addresses 0x360, 0x361 and 0x362 come from
        /// slots 0x64, 0x65 and 0x101.
        /// </summary>
        public static IrisBaseIdUst[] s_pSETTINGS_INDICATION_MODULE =
        {
            IrisBaseIdUst.IRIS_BASE_ID_SET_INDICATION_MODULE,
            IrisBaseIdUst.IRIS_BASE_ID_SET_INDICATION_CLIENT_MODBUS_ADDR,
            IrisBaseIdUst.IRIS_BASE_ID_SET_PCLOG_ENABLED,
        };



        /// <summary>
        /// ПОЛУЧЕНИЕ ПАРАМЕТРОВ ДЛЯ УСТАНОВКИ
        /// </summary>
        private static SettingsNew[] AddrToUst = new SettingsNew[260];

        /// <summary>
        /// Looks the ID up by its integer value. An ID with no constructor entry gives null, and an
        /// ID whose value is 260 or more throws IndexOutOfRangeException.
        /// </summary>
        public static SettingsNew GetSetting(IrisBaseIdUst ivaId)
        {
            return AddrToUst[(int)ivaId];
        }
        /// <summary>
        /// Same lookup by raw number. Negative numbers throw as well, and nothing checks that the
        /// number is a defined IrisBaseIdUst member.
        /// </summary>
        public static SettingsNew GetSetting(int ivaId)
        {
            return AddrToUst[ivaId];
        }
        /// <summary>
        /// Returns the table itself, not a copy. Slots with no entry are null, and anything a
        /// caller writes into the array changes what GetSetting and GetAddrSetting return from then
        /// on.
        /// </summary>
        public static SettingsNew[] GetSettings()
        {
            return AddrToUst;
        }
        /// <summary>
        /// Gives the AddrMb of the ID's entry, or 0 when the slot is empty, so callers get a number
        /// instead of a null reference. An ID of 260 or more still throws.
        /// </summary>
        public static ushort GetAddrSetting(IrisBaseIdUst ivaId)
        {
            // The slot is checked before it is dereferenced; without this, an unassigned ID would
            // raise NullReferenceException.
            if (AddrToUst[(int)ivaId] != null)
                return AddrToUst[(int)ivaId].AddrMb;
            // 0 means "no entry". None of the constructor calls pass 0 as the first argument.
            return 0;
        }

        /// <summary> ИНИЦИАЛИЗАЦИЯ УСТАВОК
        /// 
        /// Нумерация адресов для отправки параметров ПК.
        /// Можно добавлять параметры за границей диапозона 0x0300-0x03ff..
        /// </summary>
        static IrisBaseUst()
        {
            // Runs once, before the first use of any static member and after the field
            // initializers have allocated the 260 slots. Each slot index is an ID value, and the
            // first argument is the address that the group names refer to. The slots are not
            // filled in address order: slot 0x0F receives 0x328 while slot 0x10 receives 0x30F.
            AddrToUst[0] = new SettingsNew(0x300, 0, 0x01, 1, 0x01);
            AddrToUst[1] = new SettingsNew(0x301, 0, 0x01, 1, 0x01);
            AddrToUst[2] = new SettingsNew(0x302, 0, 0x01, 1, 0x01);
            // Address 0x303 is held by slot 258, not slot 3. Slot 3 is filled later with 0x3A4, so
            // a slot index cannot be worked out from an address.
            AddrToUst[258] = new SettingsNew(0x303, 0, 15, 1, 0x01); 

            // Slots 0x04 to 0x0E take addresses 0x304 to 0x30E one for one, that is, address =
            // 0x300 + index; for example, slot 0x0A gets 0x30A.
            AddrToUst[0x04] = new SettingsNew(0x304, 2, 60, 1, 0x01);
            AddrToUst[0x05] = new SettingsNew(0x305, 1, 180, 1, 0x01); 
            AddrToUst[0x06] = new SettingsNew(0x306, 1, 180, 1, 0x01);
            AddrToUst[0x07] = new SettingsNew(0x307, 1, 180, 1, 0x01); 
            AddrToUst[0x08] = new SettingsNew(0x308, 1, 180, 1, 0x01);
            AddrToUst[0x09] = new SettingsNew(0x309, 60, 200, 1, 0x01);
            AddrToUst[0x0A] = new SettingsNew(0x30A, 60, 1200, 1, 0x01);
            AddrToUst[0x0B] = new SettingsNew(0x30B, 50, 50, 1, 0x01);
            AddrToUst[0x0C] = new SettingsNew(0x30C, 10, 10, 1, 0x01);
            AddrToUst[0x0D] = new SettingsNew(0x30D, 0, 0x01, 1, 0x01);
            AddrToUst[0x0E] = new SettingsNew(0x30E, 0, 0x01, 1, 0x01);
            // Slot 0x10, not 0x0F, holds 0x30F. Its byteSize of 4 spans two 16-bit registers,
            // 0x30F and 0x310, so the next entry starts at 0x311 and no entry uses 0x310.
            AddrToUst[0x10] = new SettingsNew(0x30F, 100, 750000, 1, 0x01) { byteSize = 4 };
            // Slots 0x11 to 0x17 take 0x311 to 0x317, one address per slot step.
            AddrToUst[0x11] = new SettingsNew(0x311, 0, 2, 1, 0x01);
            AddrToUst[0x12] = new SettingsNew(0x312, 0, 2, 1, 0x01);
            AddrToUst[0x13] = new SettingsNew(0x313, 1, 40000, 1, 0x01);
            AddrToUst[0x14] = new SettingsNew(0x314, 0, 0x01, 1, 0x01);
            AddrToUst[0x15] = new SettingsNew(0x315, 0, 9999, 1, 0x01);
            AddrToUst[0x16] = new SettingsNew(0x316, 0, 5, 1, 0x01);
            AddrToUst[0x17] = new SettingsNew(0x317, 0, 3, 1, 0x01);

            AddrToUst[0x18] = new SettingsNew(0x318, 0, 0x01, 1, 0x01);
            AddrToUst[0x19] = new SettingsNew(0x319, 0, 0x01, 1, 0x01);
            AddrToUst[0x1A] = new SettingsNew(0x31A, 0, 0x01, 1, 0x01);
            AddrToUst[0x1B] = new SettingsNew(0x31B, 0, 0x01, 1, 0x01);
            AddrToUst[0x1C] = new SettingsNew(0x31C, 1, 0x01, 0, 0x01);


            // Addresses 0x31D to 0x324 come from slots 0x22, 0x23 and 0x25 to 0x2A. Slot 0x24 is
            // skipped here and assigned to 0x326 further down.
            AddrToUst[0x22] = new SettingsNew(0x31D, 0x01, 5, 1, 10);
            AddrToUst[0x23] = new SettingsNew(0x31E, 5, 20, 1, 10);
            AddrToUst[0x25] = new SettingsNew(0x31F, 0, 1, 1, 0x01);
            AddrToUst[0x26] = new SettingsNew(0x320, 0, 50, 1, 10);
            AddrToUst[0x27] = new SettingsNew(0x321, 1, 300, 1, 10);
            AddrToUst[0x28] = new SettingsNew(0x322, 0, 50, 1, 10);
            // This is the only entry whose fourth argument is 25 instead of 1; its second and
            // third arguments, 25 and 100, are both multiples of 25.
            AddrToUst[0x29] = new SettingsNew(0x323, 25, 100, 25, 1);
            AddrToUst[0x2A] = new SettingsNew(0x324, 0, 300, 1, 10);

            // These four entries finish the run up to 0x328 using out-of-order slots 0x21, 0x24,
            // 0x89 and 0x0F for 0x325 to 0x328.
            AddrToUst[0x21] = new SettingsNew(0x325, 0, 5, 1, 1);
            AddrToUst[0x24] = new SettingsNew(0x326, 0, 128, 1, 1);
            AddrToUst[0x89] = new SettingsNew(0x327, 0, 65535, 1, 1);
            AddrToUst[0x0F] = new SettingsNew(0x328, 0, 0x01, 1, 0x01);

            // Run 0x330 to 0x334 uses slots 0x2B to 0x2F. Address 0x335 gets no entry, and 0x336
            // is filled further down from slot 0xE3.
            AddrToUst[0x2B] = new SettingsNew(0x330, 0, 1, 1, 0x01);

            AddrToUst[0x2C] = new SettingsNew(0x331, 0, 2, 1, 0x01);
            AddrToUst[0x2D] = new SettingsNew(0x332, 0, 2, 1, 0x01);
            AddrToUst[0x2E] = new SettingsNew(0x333, 0, 2, 1, 0x01);
            AddrToUst[0x2F] = new SettingsNew(0x334, 0, 2, 1, 0x01);

            AddrToUst[0x35] = new SettingsNew(0x337, 100, 5000, 1, 1000);
            AddrToUst[0x36] = new SettingsNew(0x338, 1000, 10000, 1, 1000);

            // Addresses 0x33C to 0x33F come from slots 0x37 to 0x3A, and 0x340 to 0x344 come from
            // the lower slots 0x30 to 0x34, so these nine addresses are filled in two slot runs.
            AddrToUst[0x37] = new SettingsNew(0x33C, 10, 4800, 1, 10);
            AddrToUst[0x38] = new SettingsNew(0x33D, 10, 4800, 1, 10);
            AddrToUst[0x39] = new SettingsNew(0x33E, 10, 4800, 1, 10);
            AddrToUst[0x3A] = new SettingsNew(0x33F, 10, 4800, 1, 10);
            AddrToUst[0x30] = new SettingsNew(0x340, 0, 2, 1, 0x01);
            AddrToUst[0x31] = new SettingsNew(0x341, 0, 2, 1, 0x01);
            AddrToUst[0x32] = new SettingsNew(0x342, 0, 2, 1, 0x01);
            AddrToUst[0x33] = new SettingsNew(0x343, 0, 2, 1, 0x01);
            AddrToUst[0x34] = new SettingsNew(0x344, 0, 2, 1, 0x01);

            // Slot 0x63 sits at 0x345, just before the run of slots from 0x76 that continues at
            // 0x346.
            AddrToUst[0x63] = new SettingsNew(0x345, 0, 1, 1, 1);
            // 60870-5-101
            AddrToUst[0x76] = new SettingsNew(0x346, 1, 65534, 1, 1);
            AddrToUst[0x77] = new SettingsNew(0x347, 1, 65534, 1, 1);
            AddrToUst[0x78] = new SettingsNew(0x348, 1, 2, 1, 1);
            AddrToUst[0x79] = new SettingsNew(0x349, 1, 2, 1, 1);
            AddrToUst[0x7A] = new SettingsNew(0x34A, 1, 2, 1, 1);

            AddrToUst[0x7B] = new SettingsNew(0x34B, 2, 3, 1, 1);
            AddrToUst[0x7C] = new SettingsNew(0x34C, 50, 2000, 1, 1);
            AddrToUst[0x7D] = new SettingsNew(0x34D, 50, 2000, 1, 1);
            AddrToUst[0x7E] = new SettingsNew(0x34E, 0, 1, 1, 1);
            AddrToUst[0x7F] = new SettingsNew(0x34F, 5, 0xFFFF, 1, 10);

            AddrToUst[0x80] = new SettingsNew(0x350, 0, 1, 1, 1);
            AddrToUst[0x81] = new SettingsNew(0x351, 2, 5000, 1, 1000);
            AddrToUst[0x82] = new SettingsNew(0x352, 2, 4000, 1, 10);
            AddrToUst[0x83] = new SettingsNew(0x353, 1, 5000, 1, 100);
            // Slots 0x85 and 0x84 are swapped relative to address order: 0x85 gets 0x354 and 0x84
            // gets 0x355.
            AddrToUst[0x85] = new SettingsNew(0x354, 5, 1000, 1, 1000);
            // byteSize 4 makes this entry span 0x355 and 0x356, so the next address used is 0x357.
            // Its third argument, 1000000, is more than the 65535 that one 16-bit register can
            // hold.
            AddrToUst[0x84] = new SettingsNew(0x355, 1, 1000000, 1, 1) { byteSize = 4 };

            // Slots 0x86 to 0x88 map to 0x357 to 0x359, the three addresses of the group named
            // 0x0357.
            AddrToUst[0x86] = new SettingsNew(0x357, 0, 1, 1, 1);
            AddrToUst[0x87] = new SettingsNew(0x358, 0, 360, 1, 1);
            AddrToUst[0x88] = new SettingsNew(0x359, 0, 6000, 1, 1);

            AddrToUst[0x44] = new SettingsNew(0x366, 0, 3, 1, 0x01);

            // The first DO block starts here. In each block of eight addresses, the first six come
            // from consecutive slots. The eighth address comes from the 0xAF to 0xB2 run assigned
            // further down, and the seventh has no entry.
            AddrToUst[0x3B] = new SettingsNew(0x500, 0, 0x01, 1, 0x01);

            AddrToUst[0x3C] = new SettingsNew(0x501, 0, 0x01, 1, 0x01);
            AddrToUst[0x3D] = new SettingsNew(0x502, 0, 0x01, 1, 0x01);
            AddrToUst[0x3E] = new SettingsNew(0x503, 0, 0x01, 1, 0x01);
            // The entries at 0x504 and 0x505, and the matching pair in each of the other three
            // blocks, are the only ones that also get a four-value table through SetMinMaxRanges.
            // The 0 and 9999 in that table equal this entry's second and third arguments.
            AddrToUst[0x3F] = new SettingsNew(0x504, 0, 9999, 1, 100);
            // This call must come after the assignment above, because it acts on the object just
            // stored in the slot; on an empty slot it would throw NullReferenceException.
            AddrToUst[0x3F].SetMinMaxRanges(new int[] { 0, 0, 100, 9999 });

            AddrToUst[0x40] = new SettingsNew(0x505, 0, 9999, 1, 100);
            AddrToUst[0x40].SetMinMaxRanges(new int[] { 0, 0, 100, 9999 });

            // This 4-byte entry lives at 0x4A0, outside the 0x500 block. The next block's matching
            // entry is at 0x4A2, two registers on, and the series ends at 0x4A6.
            AddrToUst[0x41] = new SettingsNew(0x4A0, 0, 0x7fffffff, 1, 0x01) { byteSize = 4 };

            // The second block, 0x508 to 0x50D, follows the same pattern as the first with every
            // address 8 higher.
            AddrToUst[0x45] = new SettingsNew(0x508, 0, 0x01, 1, 0x01);
            AddrToUst[0x46] = new SettingsNew(0x509, 0, 0x01, 1, 0x01);
            AddrToUst[0x47] = new SettingsNew(0x50A, 0, 0x01, 1, 0x01);
            AddrToUst[0x48] = new SettingsNew(0x50B, 0, 0x01, 1, 0x01);
            AddrToUst[0x49] = new SettingsNew(0x50C, 0, 9999, 1, 100);
            AddrToUst[0x49].SetMinMaxRanges(new int[] { 0, 0, 100, 9999 });

            AddrToUst[0x4A] = new SettingsNew(0x50D, 0, 9999, 1, 100);
            AddrToUst[0x4A].SetMinMaxRanges(new int[] { 0, 0, 100, 9999 });

            AddrToUst[0x4B] = new SettingsNew(0x4A2, 0, 0xffff, 1, 0x01) { byteSize = 4 };

            // The third block, 0x510 to 0x515, is 0x10 above the first.
            AddrToUst[0x4C] = new SettingsNew(0x510, 0, 0x01, 1, 0x01);
            AddrToUst[0x4D] = new SettingsNew(0x511, 0, 0x01, 1, 0x01);
            AddrToUst[0x4E] = new SettingsNew(0x512, 0, 0x01, 1, 0x01);
            AddrToUst[0x4F] = new SettingsNew(0x513, 0, 0x01, 1, 0x01);
            AddrToUst[0x50] = new SettingsNew(0x514, 0, 9999, 1, 100);
            AddrToUst[0x50].SetMinMaxRanges(new int[] { 0, 0, 100, 9999 });

            AddrToUst[0x51] = new SettingsNew(0x515, 0, 9999, 1, 100);
            AddrToUst[0x51].SetMinMaxRanges(new int[] { 0, 0, 100, 9999 });

            AddrToUst[0x52] = new SettingsNew(0x4A4, 0, 0xffff, 1, 0x01) { byteSize = 4 };

            // The fourth block starts at 0x518; as a check, 0x500 + 3 × 8 = 0x518.
            AddrToUst[0x53] = new SettingsNew(0x518, 0, 0x01, 1, 0x01);
            AddrToUst[0x54] = new SettingsNew(0x519, 0, 0x01, 1, 0x01);
            AddrToUst[0x55] = new SettingsNew(0x51A, 0, 0x01, 1, 0x01);
            AddrToUst[0x56] = new SettingsNew(0x51B, 0, 0x01, 1, 0x01);
            AddrToUst[0x57] = new SettingsNew(0x51C, 0, 9999, 1, 100);
            AddrToUst[0x57].SetMinMaxRanges(new int[] { 0, 0, 100, 9999 });

            AddrToUst[0x58] = new SettingsNew(0x51D, 0, 9999, 1, 100);
            AddrToUst[0x58].SetMinMaxRanges(new int[] { 0, 0, 100, 9999 });

            AddrToUst[0x59] = new SettingsNew(0x4A6, 0, 0xffff, 1, 0x01) { byteSize = 4 };

            AddrToUst[0xE6] = new SettingsNew(0x367, 0, 0x01, 1, 0x01);

            // Slots 0x6C to 0x71 fill 0x390, 0x391, 0x392, 0x395, 0x396 and 0x39A, the same
            // offsets from 0x390 that the entries below have from 0x370.
            AddrToUst[0x6C] = new SettingsNew(0x390, 10, 9900, 1, 100);
            AddrToUst[0x6D] = new SettingsNew(0x391, 1, 9900, 1, 100);
            AddrToUst[0x6E] = new SettingsNew(0x392, 10, 9900, 1, 100);
            AddrToUst[0x6F] = new SettingsNew(0x395, 10, 65000, 1, 10);
            AddrToUst[0x70] = new SettingsNew(0x396, 10, 65000, 1, 10);
            AddrToUst[0x71] = new SettingsNew(0x39A, 10, 65000, 1, 10);

            // Seven 4-byte entries start at 0x380. Each takes two registers, so addresses step by
            // 2, except between 0x382 and 0x386, where 0x384 is not assigned in this run.
            AddrToUst[0x20] = new SettingsNew(0x380, 0, 0x7fffffff, 1, 0x01) { byteSize = 4 };
            AddrToUst[0x66] = new SettingsNew(0x382, 0, 0x7fffffff, 1, 0x01) { byteSize = 4 };
            AddrToUst[0x67] = new SettingsNew(0x386, 0, 0x7fffffff, 1, 0x01) { byteSize = 4 };
            AddrToUst[0x68] = new SettingsNew(0x388, 0, 0x7fffffff, 1, 0x01) { byteSize = 4 };
            AddrToUst[0x69] = new SettingsNew(0x38A, 0, 0x7fffffff, 1, 0x01) { byteSize = 4 };
            AddrToUst[0x6A] = new SettingsNew(0x38C, 0, 0x7fffffff, 1, 0x01) { byteSize = 4 };
            AddrToUst[0x6B] = new SettingsNew(0x38E, 0, 0x7fffffff, 1, 0x01) { byteSize = 4 };

            // Slot 0x101, above 0xFF, is placed next to 0x64 and 0x65 because its address 0x362
            // follows theirs.
            AddrToUst[0x64] = new SettingsNew(0x360, 0, 0x01, 1, 0x01);
            AddrToUst[0x65] = new SettingsNew(0x361, 1, 246, 1, 0x01);
            AddrToUst[0x101] = new SettingsNew(0x362, 0, 0x01, 1, 0x01);

            // This covers 0x3A0 to 0x3A6. Slot 0x03 holds 0x3A4, while address 0x303 lives in slot
            // 258.
            AddrToUst[0x72] = new SettingsNew(0x3A0, 1, 246, 1, 0x01);
            AddrToUst[0x73] = new SettingsNew(0x3A1, 0, 6, 1, 0x01);
            AddrToUst[0x74] = new SettingsNew(0x3A2, 0, 2, 1, 0x01);
            AddrToUst[0x75] = new SettingsNew(0x3A3, 1, 2, 1, 0x01);
            AddrToUst[0x03] = new SettingsNew(0x3A4, 0, 720, 1, 0x01);
            AddrToUst[0xE5] = new SettingsNew(0x3A5, 0, 0x01, 1, 0x01);
            AddrToUst[0xE4] = new SettingsNew(0x3A6, 0, 3, 1, 0x01);

            // Addresses 0x3B0 to 0x3BD come, in address order, from slots 0x8A to 0x8F, 0x1C to
            // 0x1E, 0x90, 0x91, 0x1F, 0x100 and 0x103, fourteen entries in all.
            AddrToUst[0x8A] = new SettingsNew(0x3B0, 96, 120, 1, 0x01);
            AddrToUst[0x8B] = new SettingsNew(0x3B1, 24, 220, 1, 0x01);
            AddrToUst[0x8C] = new SettingsNew(0x3B2, 0, 0x01, 1, 0x01);
            AddrToUst[0x8D] = new SettingsNew(0x3B3, 0, 0x01, 1, 0x01);
            AddrToUst[0x8E] = new SettingsNew(0x3B4, 0, 0, 1, 0x01);
            AddrToUst[0x8F] = new SettingsNew(0x3B5, 0, 0x01, 1, 0x01);
            AddrToUst[0x1C] = new SettingsNew(0x3B6, 0, 0x01, 1, 0x01);
            AddrToUst[0x1D] = new SettingsNew(0x3B7, 0, 0x01, 1, 0x01);
            AddrToUst[0x1E] = new SettingsNew(0x3B8, 0, 0x01, 1, 0x01);
            AddrToUst[0x90] = new SettingsNew(0x3B9, 0, 3, 1, 0x01);
            AddrToUst[0x91] = new SettingsNew(0x3BA, 0, 3, 1, 0x01);
            AddrToUst[0x1F] = new SettingsNew(0x3BB, 0, 0x01, 1, 0x01);
            AddrToUst[0x100] = new SettingsNew(0x3BC, 0, 0x01, 1, 0x01);
            // Slot 0x103 (259) is the highest index set anywhere and the last slot of the
            // 260-element array, so an ID above it has no slot to go in.
            AddrToUst[0x103] = new SettingsNew(0x3BD, 0, 0x01, 1, 0x01);

            // These 4-byte entries sit two registers apart at 0x3D0, 0x3D2 and 0x3D4.
            AddrToUst[0xFD] = new SettingsNew(0x3D0, 0, 0x0FFFFFFF, 1, 0x01) { byteSize = 4 };
            AddrToUst[0xFE] = new SettingsNew(0x3D2, 0, 0x0FFFFFFF, 1, 0x01) { byteSize = 4 };
            AddrToUst[0xFF] = new SettingsNew(0x3D4, 0, 0x0FFFFFFF, 1, 0x01) { byteSize = 4 };

            // This is the eighth address of each DO block: 0x507, 0x50F, 0x517 and 0x51F, eight
            // apart.
            AddrToUst[0xAF] = new SettingsNew(0x507, 0, 0x01, 1, 0x01);
            AddrToUst[0xB0] = new SettingsNew(0x50F, 0, 0x01, 1, 0x01);
            AddrToUst[0xB1] = new SettingsNew(0x517, 0, 0x01, 1, 0x01);
            AddrToUst[0xB2] = new SettingsNew(0x51F, 0, 0x01, 1, 0x01);

            // Address 0x132 is the lowest used anywhere in the table, below the 0x0300 range.
            AddrToUst[0xAE] = new SettingsNew(0x132, 0, 127, 1, 0x01);

            // Slots 0x5A to 0x61 give the addresses of the 0x370 group. As a check, 0x370 + 0x0A =
            // 0x37A, which matches position 10 of the sixteen-slot list.
            AddrToUst[0x5A] = new SettingsNew(0x370, 10, 9900, 1, 100);
            AddrToUst[0x5B] = new SettingsNew(0x371, 1, 9900, 1, 100);
            AddrToUst[0x5C] = new SettingsNew(0x372, 10, 9900, 1, 100);
            AddrToUst[0x5D] = new SettingsNew(0x375, 10, 65000, 1, 10);
            AddrToUst[0x5E] = new SettingsNew(0x376, 10, 65000, 1, 10);
            AddrToUst[0x5F] = new SettingsNew(0x37A, 10, 65000, 1, 10);
            AddrToUst[0x60] = new SettingsNew(0x37E, 10, 9900, 1, 100);
            AddrToUst[0x61] = new SettingsNew(0x37F, 10, 65000, 1, 10);

            // The 4-byte run starts here: slot 0x92 at 0x400, then 0x93 at 0x404. From there, each
            // slot one higher sits two registers higher, up to 0xAD at 0x404 + 2 × 26 = 0x438.
            AddrToUst[0x92] = new SettingsNew(0x400, 1, 9900, 1, 100) { byteSize = 4 };
            AddrToUst[0x93] = new SettingsNew(0x404, 10, 65000, 1, 10) { byteSize = 4 };
            // Negative second arguments, down to -1000000, appear only in 4-byte entries such as
            // this one.
            AddrToUst[0x94] = new SettingsNew(0x406, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0x95] = new SettingsNew(0x408, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0x96] = new SettingsNew(0x40A, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0x97] = new SettingsNew(0x40C, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0x98] = new SettingsNew(0x40E, 0, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0x99] = new SettingsNew(0x410, 0, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0x9A] = new SettingsNew(0x412, 1, 9900, 1, 100) { byteSize = 4 };
            AddrToUst[0x9B] = new SettingsNew(0x414, 5, 98, 1, 1) { byteSize = 4 };
            AddrToUst[0x9C] = new SettingsNew(0x416, 10, 65000, 1, 10) { byteSize = 4 };
            AddrToUst[0x9D] = new SettingsNew(0x418, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0x9E] = new SettingsNew(0x41A, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0x9F] = new SettingsNew(0x41C, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xA0] = new SettingsNew(0x41E, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xA1] = new SettingsNew(0x420, 0, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xA2] = new SettingsNew(0x422, 0, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xA3] = new SettingsNew(0x424, 5, 98, 1, 1) { byteSize = 4 };
            AddrToUst[0xA4] = new SettingsNew(0x426, 5, 98, 1, 1) { byteSize = 4 };
            AddrToUst[0xA5] = new SettingsNew(0x428, 5, 98, 1, 1) { byteSize = 4 };
            AddrToUst[0xA6] = new SettingsNew(0x42A, 8, 50, 1, 1) { byteSize = 4 };
            AddrToUst[0xA7] = new SettingsNew(0x42C, 13, 50, 1, 1) { byteSize = 4 };
            AddrToUst[0xA8] = new SettingsNew(0x42E, 8, 50, 1, 1) { byteSize = 4 };
            AddrToUst[0xA9] = new SettingsNew(0x430, 10, 50, 1, 1) { byteSize = 4 };
            AddrToUst[0xAA] = new SettingsNew(0x432, 10, 99, 1, 100) { byteSize = 4 };
            AddrToUst[0xAB] = new SettingsNew(0x434, 10, 99, 1, 100) { byteSize = 4 };
            AddrToUst[0xAC] = new SettingsNew(0x436, 10, 99, 1, 100) { byteSize = 4 };
            AddrToUst[0xAD] = new SettingsNew(0x438, 10, 99, 1, 100) { byteSize = 4 };

            // The first of three interleaved runs starts here. Slots 0xB3 to 0xC2, 0xC3 to 0xD2
            // and 0xD3 to 0xE2 start at 0x440, 0x442 and 0x444. Each run steps by 6, one DWORD per
            // run, except its last entry, which directly follows the one before; for example, 0xC1
            // is at 0x494 and 0xC2 at 0x496.
            AddrToUst[0xB3] = new SettingsNew(0x440, 10, 9900, 1, 100) { byteSize = 4 };
            AddrToUst[0xB4] = new SettingsNew(0x446, 1, 9900, 1, 100) { byteSize = 4 };
            AddrToUst[0xB5] = new SettingsNew(0x44C, 10, 9900, 1, 100) { byteSize = 4 };
            AddrToUst[0xB6] = new SettingsNew(0x452, 10, 65000, 1, 10) { byteSize = 4 };
            AddrToUst[0xB7] = new SettingsNew(0x458, 10, 65000, 1, 10) { byteSize = 4 };
            AddrToUst[0xB8] = new SettingsNew(0x45E, 10, 65000, 1, 10) { byteSize = 4 };
            AddrToUst[0xB9] = new SettingsNew(0x464, 1, 9900, 1, 100) { byteSize = 4 };
            AddrToUst[0xBA] = new SettingsNew(0x46A, 10, 65000, 1, 10) { byteSize = 4 };
            AddrToUst[0xBB] = new SettingsNew(0x470, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xBC] = new SettingsNew(0x476, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xBD] = new SettingsNew(0x47C, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xBE] = new SettingsNew(0x482, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xBF] = new SettingsNew(0x488, 0, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xC0] = new SettingsNew(0x48E, 0, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xC1] = new SettingsNew(0x494, 10, 99, 1, 100) { byteSize = 4 };
            AddrToUst[0xC2] = new SettingsNew(0x496, 10, 99, 1, 100) { byteSize = 4 };

            // The second run is offset by one DWORD from the first, so 0xC3 sits at 0x442 and 0xC4
            // at 0x448.
            AddrToUst[0xC3] = new SettingsNew(0x442, 10, 9900, 1, 100) { byteSize = 4 };
            AddrToUst[0xC4] = new SettingsNew(0x448, 1, 9900, 1, 100) { byteSize = 4 };
            AddrToUst[0xC5] = new SettingsNew(0x44E, 10, 9900, 1, 100) { byteSize = 4 };
            AddrToUst[0xC6] = new SettingsNew(0x454, 10, 65000, 1, 10) { byteSize = 4 };
            AddrToUst[0xC7] = new SettingsNew(0x45A, 10, 65000, 1, 10) { byteSize = 4 };
            AddrToUst[0xC8] = new SettingsNew(0x460, 10, 65000, 1, 10) { byteSize = 4 };
            AddrToUst[0xC9] = new SettingsNew(0x466, 1, 9900, 1, 100) { byteSize = 4 };
            AddrToUst[0xCA] = new SettingsNew(0x46C, 10, 65000, 1, 10) { byteSize = 4 };
            AddrToUst[0xCB] = new SettingsNew(0x472, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xCC] = new SettingsNew(0x478, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xCD] = new SettingsNew(0x47E, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xCE] = new SettingsNew(0x484, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xCF] = new SettingsNew(0x48A, 0, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xD0] = new SettingsNew(0x490, 0, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xD1] = new SettingsNew(0x498, 10, 99, 1, 100) { byteSize = 4 };
            AddrToUst[0xD2] = new SettingsNew(0x49A, 10, 99, 1, 100) { byteSize = 4 };

            // The third run starts at 0x444. Its last entry, 0xE2 at 0x49E, is position 47 of the
            // 48-ID list.
            AddrToUst[0xD3] = new SettingsNew(0x444, 10, 9900, 1, 100) { byteSize = 4 };
            AddrToUst[0xD4] = new SettingsNew(0x44A, 1, 9900, 1, 100) { byteSize = 4 };
            AddrToUst[0xD5] = new SettingsNew(0x450, 10, 9900, 1, 100) { byteSize = 4 };
            AddrToUst[0xD6] = new SettingsNew(0x456, 10, 65000, 1, 10) { byteSize = 4 };
            AddrToUst[0xD7] = new SettingsNew(0x45C, 10, 65000, 1, 10) { byteSize = 4 };
            AddrToUst[0xD8] = new SettingsNew(0x462, 10, 65000, 1, 10) { byteSize = 4 };
            AddrToUst[0xD9] = new SettingsNew(0x468, 1, 9900, 1, 100) { byteSize = 4 };
            AddrToUst[0xDA] = new SettingsNew(0x46E, 10, 65000, 1, 10) { byteSize = 4 };
            AddrToUst[0xDB] = new SettingsNew(0x474, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xDC] = new SettingsNew(0x47A, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xDD] = new SettingsNew(0x480, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xDE] = new SettingsNew(0x486, -1000000, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xDF] = new SettingsNew(0x48C, 0, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xE0] = new SettingsNew(0x492, 0, 1000000, 1, 1) { byteSize = 4 };
            AddrToUst[0xE1] = new SettingsNew(0x49C, 10, 99, 1, 100) { byteSize = 4 };
            AddrToUst[0xE2] = new SettingsNew(0x49E, 10, 99, 1, 100) { byteSize = 4 };

            // Fills 0x336, one of the addresses left open in the 0x330 run further up.
            AddrToUst[0xE3] = new SettingsNew(0x336, 0, 0x01, 1, 0x01);
            // Another address below 0x300, 0x250, held as 4 bytes.
            AddrToUst[0xE7] = new SettingsNew(0x250, 0, 0x0FFFFFFF, 1, 0x01) { byteSize = 4 };

            // Addresses 0x540 to 0x547 come from slots 0xE9 to 0xF0, one address per slot step.
            AddrToUst[0xE9] = new SettingsNew(0x540, 0, 127, 1, 0x01);
            AddrToUst[0xEA] = new SettingsNew(0x541, 0, 25, 1, 0x01);
            AddrToUst[0xEB] = new SettingsNew(0x542, 0, 25, 1, 0x01);
            AddrToUst[0xEC] = new SettingsNew(0x543, 0, 25, 1, 0x01);
            AddrToUst[0xED] = new SettingsNew(0x544, 0, 25, 1, 0x01);
            AddrToUst[0xEE] = new SettingsNew(0x545, 0, 25, 1, 0x01);
            AddrToUst[0xEF] = new SettingsNew(0x546, 0, 25, 1, 0x01);
            AddrToUst[0xF0] = new SettingsNew(0x547, 0, 10, 1, 0x01);

            // Addresses 0x520 to 0x52B come from slots 0xF1 to 0xFC, one address per slot step.
            AddrToUst[0xF1] = new SettingsNew(0x520, 0, 0x01, 1, 0x01);
            AddrToUst[0xF2] = new SettingsNew(0x521, 0, 0x01, 1, 0x01);
            AddrToUst[0xF3] = new SettingsNew(0x522, 1, 500, 1, 0x01);
            AddrToUst[0xF4] = new SettingsNew(0x523, 1, 500, 1, 0x01);
            AddrToUst[0xF5] = new SettingsNew(0x524, 1, 500, 1, 0x01);
            AddrToUst[0xF6] = new SettingsNew(0x525, 1, 500, 1, 0x01);
            AddrToUst[0xF7] = new SettingsNew(0x526, 1, 500, 1, 0x01);
            AddrToUst[0xF8] = new SettingsNew(0x527, 0, 0x01, 1, 0x01);
            AddrToUst[0xF9] = new SettingsNew(0x528, 0, 0x01, 1, 0x01);
            AddrToUst[0xFA] = new SettingsNew(0x529, 0, 0x01, 1, 0x01);
            AddrToUst[0xFB] = new SettingsNew(0x52A, 0, 0x01, 1, 0x01);
            AddrToUst[0xFC] = new SettingsNew(0x52B, 0, 0x01, 1, 0x01);
        }
    }
}
