/*
 * Builds the IRIS-SOPT settings table and lists named id blocks that say which settings belong
 * together. The static constructor first copies every IrisBaseUst entry into the 321-slot
 * AddrToUst array at the same index. It then puts other IrisBaseUst entries into some slots and
 * creates new SettingsNew objects for others. GetSetting, GetSettings and GetAddrSetting all read
 * that one array, indexed by the numeric value of an IrisSoptIdUst. Because the class declares a
 * static constructor, the table is filled before the first use of any of its static members.
 */
namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Таблица уставок ИРИС-СОПТ. Блоки с теми же именами, что в IrisBaseUst, повторяют блоки
    /// ИРИС-96/Base; блоки, которых там нет, — простейшие записи с адреса из имени блока (0x0315_
    /// начинается с уставки pwd той же карты). Настоящая карта ИРИС-СОПТ в проект не входит.
    /// </summary>
    public static class IrisSoptUst
    {
        /// <summary>
        /// DevData sizes its FastSettings array from this length, so adding or removing an id here
        /// changes how many fast-setting slots an IRIS_SOPT device gets. The same four ids also
        /// appear in s_pSETTINGS_0x03D0_0x03D4 and s_pSETTINGS_USER_VIEW_0x0540_0x0547.
        /// </summary>
        public static IrisSoptIdUst[] FastSettings =
        {
            IrisSoptIdUst.ISOPT_ID_SET_VIEWS_ENABLED,
            IrisSoptIdUst.ISOPT_ID_SET_btname0,
            IrisSoptIdUst.ISOPT_ID_SET_btname1,
            IrisSoptIdUst.ISOPT_ID_SET_btname2,
        };
        /// <summary>
        /// Fifteen ids in block order, matching the fifteen addresses 0x0300 to 0x030E in the name.
        /// </summary>
        public static IrisSoptIdUst[] s_pSETTINGS_0x0300_0x030E =
        {
            IrisSoptIdUst.ISOPT_ID_SET_SYS_RS485,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_COLOR,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_OSC,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_RAS,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_time_2,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_time_lpress,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_time_dbl,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_time_dbl2,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_time_dvr,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_time_r1,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_time_r2,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_DGs,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_DGt,
            IrisSoptIdUst.ISOPT_ID_SET_tn,
            IrisSoptIdUst.ISOPT_ID_SET_tt,
        };
        public static IrisSoptIdUst[] s_pSETTINGS_0x0345_0x034D =
        {
            IrisSoptIdUst.ISOPT_ID_SET_prot_60870_5_101,
            IrisSoptIdUst.ISOPT_ID_SET_chAd,
            IrisSoptIdUst.ISOPT_ID_SET_asduAd,
            IrisSoptIdUst.ISOPT_ID_SET_chL,
            IrisSoptIdUst.ISOPT_ID_SET_asduL,
            IrisSoptIdUst.ISOPT_ID_SET_cotL,
            IrisSoptIdUst.ISOPT_ID_SET_ioaL,
            IrisSoptIdUst.ISOPT_ID_SET_acceptTimeout,
            IrisSoptIdUst.ISOPT_ID_SET_repeatTimeout,
            IrisSoptIdUst.ISOPT_ID_SET_useSingleCharACK,
            IrisSoptIdUst.ISOPT_ID_SET_linkTimeout,
            IrisSoptIdUst.ISOPT_ID_SET_useSpontaneous,
            IrisSoptIdUst.ISOPT_ID_SET_db_i,
            IrisSoptIdUst.ISOPT_ID_SET_db_u,
            IrisSoptIdUst.ISOPT_ID_SET_db_f,
            IrisSoptIdUst.ISOPT_ID_SET_db_cosFi,
        };
        /// <summary>
        /// Thirty-two ids in four groups of eight, one group per DO index 0 to 3, with no index in
        /// the first group's names. Each group ends with ISOPT_ID_SET_dummy and then that index's
        /// RS_485_CONTROL_DO id. So dummy fills four positions, and looking up an id's position
        /// does not find a single place for it.
        /// </summary>
        public static IrisSoptIdUst[] s_pSETTINGS_0x0500_0x051f =
        {
            IrisSoptIdUst.ISOPT_ID_SET_DOlogic,
            IrisSoptIdUst.ISOPT_ID_SET_DOttype,
            IrisSoptIdUst.ISOPT_ID_SET_DOrtype,
            IrisSoptIdUst.ISOPT_ID_SET_DOinv,
            IrisSoptIdUst.ISOPT_ID_SET_DOttime,
            IrisSoptIdUst.ISOPT_ID_SET_DOrtime,
            IrisSoptIdUst.ISOPT_ID_SET_dummy,
            IrisSoptIdUst.ISOPT_ID_SET_RS_485_CONTROL_DO_0,
            IrisSoptIdUst.ISOPT_ID_SET_DO_1_logic,
            IrisSoptIdUst.ISOPT_ID_SET_DO_1_ttype,
            IrisSoptIdUst.ISOPT_ID_SET_DO_1_rtype,
            IrisSoptIdUst.ISOPT_ID_SET_DO_1_inv,
            IrisSoptIdUst.ISOPT_ID_SET_DO_1_ttime,
            IrisSoptIdUst.ISOPT_ID_SET_DO_1_rtime,
            IrisSoptIdUst.ISOPT_ID_SET_dummy,
            IrisSoptIdUst.ISOPT_ID_SET_RS_485_CONTROL_DO_1,
            IrisSoptIdUst.ISOPT_ID_SET_DO_2_logic,
            IrisSoptIdUst.ISOPT_ID_SET_DO_2_ttype,
            IrisSoptIdUst.ISOPT_ID_SET_DO_2_rtype,
            IrisSoptIdUst.ISOPT_ID_SET_DO_2_inv,
            IrisSoptIdUst.ISOPT_ID_SET_DO_2_ttime,
            IrisSoptIdUst.ISOPT_ID_SET_DO_2_rtime,
            IrisSoptIdUst.ISOPT_ID_SET_dummy,
            IrisSoptIdUst.ISOPT_ID_SET_RS_485_CONTROL_DO_2,
            IrisSoptIdUst.ISOPT_ID_SET_DO_3_logic,
            IrisSoptIdUst.ISOPT_ID_SET_DO_3_ttype,
            IrisSoptIdUst.ISOPT_ID_SET_DO_3_rtype,
            IrisSoptIdUst.ISOPT_ID_SET_DO_3_inv,
            IrisSoptIdUst.ISOPT_ID_SET_DO_3_ttime,
            IrisSoptIdUst.ISOPT_ID_SET_DO_3_rtime,
            IrisSoptIdUst.ISOPT_ID_SET_dummy,
            IrisSoptIdUst.ISOPT_ID_SET_RS_485_CONTROL_DO_3,
        };
        /// <summary>
        /// PO_DO_0_mat is also the third entry of s_pSETTINGS_380_38E_PO_OSC_DI_RESET, so both
        /// blocks name the same table slot.
        /// </summary>
        public static IrisSoptIdUst[] s_pSETTINGS_PO_DO_MAT_DWORDS =
        {
            IrisSoptIdUst.ISOPT_ID_SET_PO_DO_0_mat,
            IrisSoptIdUst.ISOPT_ID_SET_PO_DO_1_mat,
            IrisSoptIdUst.ISOPT_ID_SET_PO_DO_2_mat,
            IrisSoptIdUst.ISOPT_ID_SET_PO_DO_3_mat,
        };
        public static IrisSoptIdUst[] s_pSETTINGS_0x03A0_0x03A31 =
        {
            IrisSoptIdUst.ISOPT_ID_SET_address,
            IrisSoptIdUst.ISOPT_ID_SET_speed,
            IrisSoptIdUst.ISOPT_ID_SET_parity,
            IrisSoptIdUst.ISOPT_ID_SET_stopbits,
        };
        public static IrisSoptIdUst[] s_pSETTINGS_0x03B0_0x03BA =
        {
            IrisSoptIdUst.ISOPT_ID_SET_SYS_size,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_power,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_dinCount,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_doutCount,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_analogCount,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_special,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_Tcomp,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_sec_sign,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_ADCcomp,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_Icount,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_Ucount,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_Pcomp,
            IrisSoptIdUst.ISOPT_ID_SET_Pzero,
            IrisSoptIdUst.ISOPT_ID_SET_SYS_DEV_FUNC_TYPE,
        };
        public static IrisSoptIdUst[] s_pSETTINGS_0x03D0_0x03D4 =
        {
            IrisSoptIdUst.ISOPT_ID_SET_btname0,
            IrisSoptIdUst.ISOPT_ID_SET_btname1,
            IrisSoptIdUst.ISOPT_ID_SET_btname2,
        };
        /// <summary>
        /// VIEWS_ENABLED comes first, then user_view0 to user_view5, then MENU_AUTOROLL. That makes
        /// eight ids, one for each of the addresses 0x0540 to 0x0547 in the name.
        /// </summary>
        public static IrisSoptIdUst[] s_pSETTINGS_USER_VIEW_0x0540_0x0547 =
        {
            IrisSoptIdUst.ISOPT_ID_SET_VIEWS_ENABLED,
            IrisSoptIdUst.ISOPT_ID_SET_user_view0,
            IrisSoptIdUst.ISOPT_ID_SET_user_view1,
            IrisSoptIdUst.ISOPT_ID_SET_user_view2,
            IrisSoptIdUst.ISOPT_ID_SET_user_view3,
            IrisSoptIdUst.ISOPT_ID_SET_user_view4,
            IrisSoptIdUst.ISOPT_ID_SET_user_view5,
            IrisSoptIdUst.ISOPT_ID_SET_MENU_AUTOROLL,
        };
        /// <summary>
        /// Twelve ids: CLEARBUF and TIMEZONE, then five relative dead-band values, then their five
        /// flags in the same order (i, u, f, power, cosfi).
        /// </summary>
        public static IrisSoptIdUst[] s_pSETTINGS_101_0x0520_0x052B =
        {
            IrisSoptIdUst.ISOPT_ID_SET_101_CLEARBUF,
            IrisSoptIdUst.ISOPT_ID_SET_101_TIMEZONE,
            IrisSoptIdUst.ISOPT_ID_SET_101_db_i_rel,
            IrisSoptIdUst.ISOPT_ID_SET_101_db_u_rel,
            IrisSoptIdUst.ISOPT_ID_SET_101_db_f_rel,
            IrisSoptIdUst.ISOPT_ID_SET_101_db_power_rel,
            IrisSoptIdUst.ISOPT_ID_SET_101_db_cosfi_rel,
            IrisSoptIdUst.ISOPT_ID_SET_101_db_i_rel_flag,
            IrisSoptIdUst.ISOPT_ID_SET_101_db_u_rel_flag,
            IrisSoptIdUst.ISOPT_ID_SET_101_db_f_rel_flag,
            IrisSoptIdUst.ISOPT_ID_SET_101_db_power_rel_flag,
            IrisSoptIdUst.ISOPT_ID_SET_101_db_cosfi_rel_flag,
        };
        /// <summary>
        /// The DO resets are listed as 1, 2, 3 and then 0, so code walking this block meets
        /// DO_0_reset last.
        /// </summary>
        public static IrisSoptIdUst[] s_pSETTINGS_380_38E_PO_OSC_DI_RESET =
        {
            IrisSoptIdUst.ISOPT_ID_SET_PO_OSCmat,
            IrisSoptIdUst.ISOPT_ID_SET_OSCmatDi,
            IrisSoptIdUst.ISOPT_ID_SET_PO_DO_0_mat,
            IrisSoptIdUst.ISOPT_ID_SET_MAX_reset,
            IrisSoptIdUst.ISOPT_ID_SET_DO_1_reset,
            IrisSoptIdUst.ISOPT_ID_SET_DO_2_reset,
            IrisSoptIdUst.ISOPT_ID_SET_DO_3_reset,
            IrisSoptIdUst.ISOPT_ID_SET_DO_0_reset,
        };
        /// <summary>
        /// s_pSETTINGS_0x0315_ holds four ids, and each later block down to s_pSETTINGS_ETH104
        /// holds one.
        /// </summary>
        public static IrisSoptIdUst[] s_pSETTINGS_0x0315_ =
        {
            IrisSoptIdUst.ISOPT_ID_SET_pwd,
            IrisSoptIdUst.ISOPT_ID_SET_md,
            IrisSoptIdUst.ISOPT_ID_SET_dP,
            IrisSoptIdUst.ISOPT_ID_SET_f,
        };
        public static IrisSoptIdUst[] s_pSETTINGS_0x036B_ =
        {
            IrisSoptIdUst.ISOPT_ID_SET_U_zpn,
        };
        public static IrisSoptIdUst[] s_pSETTINGS_0x0400_ =
        {
            IrisSoptIdUst.ISOPT_ID_SET_I2max,
        };
        public static IrisSoptIdUst[] s_pSETTINGS_0x4D4_ =
        {
            IrisSoptIdUst.ISOPT_ID_SET_U_puls,
        };
        public static IrisSoptIdUst[] s_pSETTINGS_DNAMES =
        {
            IrisSoptIdUst.ISOPT_ID_SET_dname0,
        };
        public static IrisSoptIdUst[] s_pSETTINGS_ETH104 =
        {
            IrisSoptIdUst.ISOPT_ID_SET_ETH104_ip,
        };

        /// <summary>
        /// Индекс — значение IrisSoptIdUst; записи с индексами ИРИС-96/Base взяты из IrisBaseUst.
        /// </summary>
        private static SettingsNew[] AddrToUst = new SettingsNew[321];

        public static SettingsNew GetSetting(IrisSoptIdUst id)
        {
            // Casts the id to int and indexes the table directly. A slot with no entry gives null,
            // and a value outside 0..320 throws IndexOutOfRangeException.
            return AddrToUst[(int)id];
        }

        public static SettingsNew GetSetting(int id)
        {
            // Same lookup by raw index, with the same null and out-of-range behaviour, for callers
            // holding a number rather than an IrisSoptIdUst.
            return AddrToUst[id];
        }

        public static SettingsNew[] GetSettings()
        {
            // Returns the table itself, not a copy, so writing into the returned array changes
            // what every later GetSetting call returns.
            return AddrToUst;
        }

        /// <summary>
        /// 0 для идентификатора без записи.
        /// </summary>
        public static ushort GetAddrSetting(IrisSoptIdUst id)
        {
            // The ?. read plus ?? 0 turns an empty slot into address 0, so a result of 0 does not
            // tell a missing entry from one at address 0. An id past 320 still throws.
            return AddrToUst[(int)id]?.AddrMb ?? 0;
        }

        static IrisSoptUst()
        {
            // Copies the Base entries to the same indices. SettingsNew must be a reference type
            // for the ?. read above, so both tables hold the same objects, and a change to an
            // entry's fields shows through both classes. CopyTo throws if IrisBaseUst holds more
            // than 321 entries. This copy has to come first, because the assignments below
            // overwrite copied slots.
            IrisBaseUst.GetSettings().CopyTo(AddrToUst, 0);
            // Each of these slots takes the Base entry from a different index. For example,
            // GetSetting(17) returns the same object as IrisBaseUst.GetSetting(233), and Base
            // entry 17 is no longer reachable through slot 17.
            AddrToUst[17] = IrisBaseUst.GetSetting(233);
            AddrToUst[107] = IrisBaseUst.GetSetting(253);
            AddrToUst[108] = IrisBaseUst.GetSetting(254);
            AddrToUst[109] = IrisBaseUst.GetSetting(255);
            AddrToUst[265] = IrisBaseUst.GetSetting(121);
            // Slot 107 was given Base entry 253 above, so Base entry 107, whose own slot was
            // overwritten, is placed here at 266.
            AddrToUst[266] = IrisBaseUst.GetSetting(107);
            // Entries with no Base counterpart are created here. 0x36B and 0x4D4 are the addresses
            // in the names of s_pSETTINGS_0x036B_ and s_pSETTINGS_0x4D4_.
            AddrToUst[260] = new SettingsNew(0x36B, 0, 65535, 1, 0x01);
            // The entries whose third argument exceeds 65535 also set byteSize to 4. The two
            // others (0x36B and 0x590) keep whatever byteSize SettingsNew gives by default.
            AddrToUst[261] = new SettingsNew(0x4D4, 0, 0x7fffffff, 1, 0x01) { byteSize = 4 };
            AddrToUst[262] = new SettingsNew(0x580, 0, 0x0FFFFFFF, 1, 0x01) { byteSize = 4 };
            AddrToUst[263] = new SettingsNew(0x560, 0, 0x7fffffff, 1, 0x01) { byteSize = 4 };
            AddrToUst[264] = new SettingsNew(0x590, 0, 100, 1, 0x01);
        }
    }
}
