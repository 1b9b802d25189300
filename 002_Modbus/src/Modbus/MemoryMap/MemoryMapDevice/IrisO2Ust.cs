/*
 * Builds a lookup table from each IrisO2IdUst setting ID to a SettingsNew entry, and groups the
 * IDs into pages. The page arrays, FastSettings and ListBuffersUsts are static fields. Their
 * initialisers run top to bottom, and then the static constructor fills the 161-slot AddrToUst
 * table, which is indexed by the enum's integer value. Some entries also get display properties
 * such as ShortName, TypeUst, ParamForCB, groupID and byteSize through object initialisers.
 * Callers take IDs from ListBuffersUsts, FastSettings or a single page array, then call GetSetting
 * or GetAddrSetting to reach the entry. The runtime runs the static constructor before the first
 * use of any static member, so no lookup sees the table before it is filled.
 */
using System.Collections.Generic;

namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Класс с уставками новый класс работы с ними -- общий список структур SettingsNew
    /// </summary>
    public static class IrisO2Ust
    {
        /// <summary>
        /// Массив быстрых уставок
        /// </summary>
        public static IrisO2IdUst[] FastSettings = new[]
        {
            IrisO2IdUst.IRISO2_ID_SET_In,
            IrisO2IdUst.IRISO2_ID_SET_U1n,
            IrisO2IdUst.IRISO2_ID_SET_DISP_P_1U,
            IrisO2IdUst.IRISO2_ID_SET_u1_nom,
            IrisO2IdUst.IRISO2_ID_SET_U2n,
            IrisO2IdUst.IRISO2_ID_SET_u2_nom,

            IrisO2IdUst.IRISO2_ID_SET_I1n_low,
            IrisO2IdUst.IRISO2_ID_SET_I1n,
            IrisO2IdUst.IRISO2_ID_SET_DISP_P_1I,
            IrisO2IdUst.IRISO2_ID_SET_i1_nom,
            IrisO2IdUst.IRISO2_ID_SET_I2n,
            IrisO2IdUst.IRISO2_ID_SET_i2_nom,
            IrisO2IdUst.IRISO2_ID_SET_btname0,
            IrisO2IdUst.IRISO2_ID_SET_btname1,
            IrisO2IdUst.IRISO2_ID_SET_btname2
        };

        /// <summary>
        /// Первый подраздел системных параметров
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_1 = new[]
        {
            IrisO2IdUst.IRISO2_ID_SET_SYS_RS485,
            IrisO2IdUst.IRISO2_ID_SET_dummy,
            IrisO2IdUst.IRISO2_ID_SET_dummy,
            IrisO2IdUst.IRISO2_ID_SET_dummy,
            IrisO2IdUst.IRISO2_ID_SET_dummy,
            IrisO2IdUst.IRISO2_ID_SET_SYS_time_lpress,
            IrisO2IdUst.IRISO2_ID_SET_SYS_time_dbl,
            IrisO2IdUst.IRISO2_ID_SET_SYS_time_dbl2,

            IrisO2IdUst.IRISO2_ID_SET_SYS_time_dvr,
            IrisO2IdUst.IRISO2_ID_SET_SYS_time_r1,
            IrisO2IdUst.IRISO2_ID_SET_SYS_time_r2,
        };

        /// <summary>
        /// Страница 2 для системных уставок
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_1_1 = new[]
        {
            IrisO2IdUst.IRISO2_ID_SET_u1_nom,
            IrisO2IdUst.IRISO2_ID_SET_u2_nom,
            IrisO2IdUst.IRISO2_ID_SET_i1_nom,
            IrisO2IdUst.IRISO2_ID_SET_i2_nom,
            IrisO2IdUst.IRISO2_ID_SET_BTN_SILENT_MODE
        };

        /// <summary>
        /// Измерительные параметры первая страница
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_2 = new[] {
            IrisO2IdUst.IRISO2_ID_SET_In,
            IrisO2IdUst.IRISO2_ID_SET_dP,
            IrisO2IdUst.IRISO2_ID_SET_f,
            IrisO2IdUst.IRISO2_ID_SET_m,
            IrisO2IdUst.IRISO2_ID_SET_k,
            IrisO2IdUst.IRISO2_ID_SET_auto,
            IrisO2IdUst.IRISO2_ID_SET_SYS_d_nm_auto,
            IrisO2IdUst.IRISO2_ID_SET_OSCt_a
        };

        /// <summary>
        /// Измерительные параметры вторая страница
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_2_1 = new[] {
            IrisO2IdUst.IRISO2_ID_SET_disp,
            IrisO2IdUst.IRISO2_ID_SET_DSP,
            IrisO2IdUst.IRISO2_ID_SET_zero,
            IrisO2IdUst.IRISO2_ID_SET_update,
            IrisO2IdUst.IRISO2_ID_SET_hyst,
            IrisO2IdUst.IRISO2_ID_SET_bright,
            IrisO2IdUst.IRISO2_ID_SET_tau,
            IrisO2IdUst.IRISO2_ID_SET_OSCd,
            IrisO2IdUst.IRISO2_ID_SET_OSCch,
            IrisO2IdUst.IRISO2_ID_SET_DISP_P_1U,
            IrisO2IdUst.IRISO2_ID_SET_DISP_P_1I
        };

        /// <summary>
        /// параметры обмена первая страница
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_3 = new[] {
            IrisO2IdUst.IRISO2_ID_SET_d_m,
            IrisO2IdUst.IRISO2_ID_SET_d_c,
            IrisO2IdUst.IRISO2_ID_SET_d_ic1,
            IrisO2IdUst.IRISO2_ID_SET_d_ic2,
            IrisO2IdUst.IRISO2_ID_SET_d_ic3,
            IrisO2IdUst.IRISO2_ID_SET_dummy,
            IrisO2IdUst.IRISO2_ID_SET_BLINK_INDICATOR
        };

        /// <summary>
        /// параметры обмена страница вторая
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_3_1 = new[] {
            IrisO2IdUst.IRISO2_ID_SET_d_uc1,
            IrisO2IdUst.IRISO2_ID_SET_d_uc2,
            IrisO2IdUst.IRISO2_ID_SET_d_uc3,
            IrisO2IdUst.IRISO2_ID_SET_d_uc4,
            IrisO2IdUst.IRISO2_ID_SET_d_uc5,

            IrisO2IdUst.IRISO2_ID_SET_prot_60870_5_101,
            IrisO2IdUst.IRISO2_ID_SET_chAd,
            IrisO2IdUst.IRISO2_ID_SET_asduAd,
            IrisO2IdUst.IRISO2_ID_SET_chL,
            IrisO2IdUst.IRISO2_ID_SET_asduL,
            IrisO2IdUst.IRISO2_ID_SET_cotL,
            IrisO2IdUst.IRISO2_ID_SET_ioaL,
            IrisO2IdUst.IRISO2_ID_SET_acceptTimeout,
            IrisO2IdUst.IRISO2_ID_SET_repeatTimeout,
            IrisO2IdUst.IRISO2_ID_SET_useSingleCharACK,
            IrisO2IdUst.IRISO2_ID_SET_linkTimeout,
            IrisO2IdUst.IRISO2_ID_SET_useSpontaneous,
            IrisO2IdUst.IRISO2_ID_SET_db_i,
            IrisO2IdUst.IRISO2_ID_SET_db_u,
            IrisO2IdUst.IRISO2_ID_SET_db_f,
            IrisO2IdUst.IRISO2_ID_SET_db_cosFi,
            IrisO2IdUst.IRISO2_ID_SET_db_power,
            IrisO2IdUst.IRISO2_ID_SET_101_AOS_type,
            IrisO2IdUst.IRISO2_ID_SET_101_backgroundPeriodSec,
            IrisO2IdUst.IRISO2_ID_SET_101_timesyncPeriodMin
        };

        /// <summary>
        /// параметры обмена 3 страница
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_4 = new[] {
            IrisO2IdUst.IRISO2_ID_SET_address,
            IrisO2IdUst.IRISO2_ID_SET_speed,
            IrisO2IdUst.IRISO2_ID_SET_parity,
            IrisO2IdUst.IRISO2_ID_SET_stopbits,
            IrisO2IdUst.IRISO2_ID_SET_time_bt_min,
            IrisO2IdUst.IRISO2_ID_SET_bt_off,
            IrisO2IdUst.IRISO2_ID_SET_OSC_length
        };

        /// <summary>
        /// Системные параметры
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_5 = new[] {
            IrisO2IdUst.IVA_ID_SET_SYS_size,
            IrisO2IdUst.IRISO2_ID_SET_SYS_power,
            IrisO2IdUst.IRISO2_ID_SET_SYS_dinCount,
            IrisO2IdUst.IRISO2_ID_SET_SYS_doutCount,
            IrisO2IdUst.IRISO2_ID_SET_dummy,
            IrisO2IdUst.IRISO2_ID_SET_dummy,
            IrisO2IdUst.IRISO2_ID_SET_SYS_Tcomp,
            IrisO2IdUst.IRISO2_ID_SET_SYS_sec_sign,
            IrisO2IdUst.IRISO2_ID_SET_SYS_ADCcomp,
            IrisO2IdUst.IRISO2_ID_SET_dummy,
            IrisO2IdUst.IRISO2_ID_SET_dummy,
            IrisO2IdUst.IRISO2_ID_SET_dummy,
            IrisO2IdUst.IRISO2_ID_SET_SYS_d_b
        };

        /// <summary>
        /// Жесткие переключатели опорных напряжений
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_6 = new[] {
            IrisO2IdUst.IRISO2_ID_SET_btname0,
            IrisO2IdUst.IRISO2_ID_SET_btname1,
            IrisO2IdUst.IRISO2_ID_SET_btname2
        };

        /// <summary>
        /// Калибровочные уставки
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_7 = new[] {
            IrisO2IdUst.IRISO2_ID_SET_i_stp1,
            IrisO2IdUst.IRISO2_ID_SET_i_stp2,
            IrisO2IdUst.IRISO2_ID_SET_u_stp1,
            IrisO2IdUst.IRISO2_ID_SET_u_stp2,
            IrisO2IdUst.IRISO2_ID_SET_u_stp3,
            IrisO2IdUst.IRISO2_ID_SET_u_stp4,
            IrisO2IdUst.IRISO2_ID_SET_U1n,
            IrisO2IdUst.IRISO2_ID_SET_U2n,
            IrisO2IdUst.IRISO2_ID_SET_I1n,
            IrisO2IdUst.IRISO2_ID_SET_I2n,
            IrisO2IdUst.IRISO2_ID_SET_OSCmat,
            IrisO2IdUst.IRISO2_ID_SET_bg_u1,
            IrisO2IdUst.IRISO2_ID_SET_bg_u2,
            IrisO2IdUst.IRISO2_ID_SET_bg_i1,
            IrisO2IdUst.IRISO2_ID_SET_bg_i2
        };

        /// <summary>
        /// Страница 8 для настройки
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_8 = new[]
        {
            IrisO2IdUst.IRISO2_ID_SET_I1n_low
        };

        /// <summary>
        /// Флаги первого выхода
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_DO1 = new[] {
            IrisO2IdUst.IRISO2_ID_SET_DOlogic0,
            IrisO2IdUst.IRISO2_ID_SET_DOttype0,
            IrisO2IdUst.IRISO2_ID_SET_DOrtype0,
            IrisO2IdUst.IRISO2_ID_SET_DOinv0,
            IrisO2IdUst.IRISO2_ID_SET_DOttime0,
            IrisO2IdUst.IRISO2_ID_SET_DOrtime0,
            IrisO2IdUst.IRISO2_ID_SET_PO_DOmat0,
            IrisO2IdUst.IRISO2_ID_SET_PO_DOmat0Ext
        };

        /// <summary>
        /// Seven extra IDs whose entries below take the consecutive first arguments 1304 to 1310.
        /// In ListBuffersUsts this array comes right after s_pSETTINGS_3_1 and before
        /// s_pSETTINGS_4, unlike its place in this file. Its position in that list, not its place
        /// here, decides where it falls when the list is walked.
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_101addition = new[]
        {
             IrisO2IdUst.IRISO2_ID_SET_101_clearbuf,
             IrisO2IdUst.IRISO2_ID_SET_db_i_flag,
             IrisO2IdUst.IRISO2_ID_SET_db_u_flag,
             IrisO2IdUst.IRISO2_ID_SET_db_f_flag,
             IrisO2IdUst.IRISO2_ID_SET_db_i_rel,
             IrisO2IdUst.IRISO2_ID_SET_db_u_rel,
             IrisO2IdUst.IRISO2_ID_SET_db_f_rel
        };

        /// <summary>
        /// Флаги второго выхода
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_DO2 = new[] {
            IrisO2IdUst.IRISO2_ID_SET_DOlogic1,
            IrisO2IdUst.IRISO2_ID_SET_DOttype1,
            IrisO2IdUst.IRISO2_ID_SET_DOrtype1,
            IrisO2IdUst.IRISO2_ID_SET_DOinv1,
            IrisO2IdUst.IRISO2_ID_SET_DOttime1,
            IrisO2IdUst.IRISO2_ID_SET_DOrtime1,
            IrisO2IdUst.IRISO2_ID_SET_PO_DOmat1,
            IrisO2IdUst.IRISO2_ID_SET_PO_DOmat1Ext
        };

        /// <summary>
        /// Флаги третьего выхода
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_DO3 = new[] {
            IrisO2IdUst.IRISO2_ID_SET_DOlogic2,
            IrisO2IdUst.IRISO2_ID_SET_DOttype2,
            IrisO2IdUst.IRISO2_ID_SET_DOrtype2,
            IrisO2IdUst.IRISO2_ID_SET_DOinv2,
            IrisO2IdUst.IRISO2_ID_SET_DOttime2,
            IrisO2IdUst.IRISO2_ID_SET_DOrtime2,
            IrisO2IdUst.IRISO2_ID_SET_PO_DOmat2,
            IrisO2IdUst.IRISO2_ID_SET_PO_DOmat2Ext
        };

        /// <summary>
        /// Пороги первого выхода
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_PO_DO1 = new[] {
            IrisO2IdUst.IRISO2_ID_SET_DO_min_u0,
            IrisO2IdUst.IRISO2_ID_SET_DO_min_i0,
            IrisO2IdUst.IRISO2_ID_SET_DO_max_u0,
            IrisO2IdUst.IRISO2_ID_SET_DO_max_i0
        };

        /// <summary>
        /// Пороги второго выхода
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_PO_DO2 = new[] {
            IrisO2IdUst.IRISO2_ID_SET_DO_min_u1,
            IrisO2IdUst.IRISO2_ID_SET_DO_min_i1,
            IrisO2IdUst.IRISO2_ID_SET_DO_max_u1,
            IrisO2IdUst.IRISO2_ID_SET_DO_max_i1
        };

        /// <summary>
        /// Пороги третьего выхода
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_PO_DO3 = new[] {
            IrisO2IdUst.IRISO2_ID_SET_DO_min_u2,
            IrisO2IdUst.IRISO2_ID_SET_DO_min_i2,
            IrisO2IdUst.IRISO2_ID_SET_DO_max_u2,
            IrisO2IdUst.IRISO2_ID_SET_DO_max_i2
        };

        /// <summary>
        /// Пороги записи осциллограмм
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_PO_OSC = new[] {
            IrisO2IdUst.IRISO2_ID_SET_OSC_min_u,
            IrisO2IdUst.IRISO2_ID_SET_OSC_min_i,
            IrisO2IdUst.IRISO2_ID_SET_OSC_max_u,
            IrisO2IdUst.IRISO2_ID_SET_OSC_max_i
        };

        /// <summary>
        /// Флаги дискретных входов
        /// </summary>
        public static IrisO2IdUst[] s_pSETTINGS_MASKS_DI = new[] {
            IrisO2IdUst.IRISO2_ID_SET_OSCmatDi,
            IrisO2IdUst.IRISO2_ID_SET_MAX_reset,
            IrisO2IdUst.IRISO2_ID_SET_DO_reset0,
            IrisO2IdUst.IRISO2_ID_SET_DO_reset1,
            IrisO2IdUst.IRISO2_ID_SET_DO_reset2
        };

        /// <summary>
        /// Список для списка массивов уставок
        /// </summary>
        public static List<IrisO2IdUst[]> ListBuffersUsts = new List<IrisO2IdUst[]>()
        {
            s_pSETTINGS_1,
            s_pSETTINGS_1_1,
            s_pSETTINGS_2,
            s_pSETTINGS_2_1,
            s_pSETTINGS_3,
            s_pSETTINGS_3_1,
            s_pSETTINGS_101addition,
            s_pSETTINGS_4,
            s_pSETTINGS_5,
            s_pSETTINGS_6,
            s_pSETTINGS_7,
            s_pSETTINGS_8,
            s_pSETTINGS_DO1,
            s_pSETTINGS_DO2,
            s_pSETTINGS_DO3,
            s_pSETTINGS_PO_DO1,
            s_pSETTINGS_PO_DO2,
            s_pSETTINGS_PO_DO3,
            s_pSETTINGS_PO_OSC,
            s_pSETTINGS_MASKS_DI
        };

        /// <summary>
        /// Основной массив
        /// </summary>
        private static SettingsNew[] AddrToUst = new SettingsNew[161];

        /// <summary>
        /// Вовращает структуру по ЛОГИЧЕСКОМУ ИД уставки
        /// </summary>
        public static SettingsNew GetSetting(IrisO2IdUst ivaId)
        {
            // Casts the enum to its integer value and uses that directly as the index. An enum
            // value of 161 or more throws IndexOutOfRangeException. An ID whose slot the static
            // constructor did not fill returns null, not a default entry, so callers must check.
            return AddrToUst[(int)ivaId];
        }

        /// <summary>
        /// Вовращает структуру по ЛОГИЧЕСКОМУ ИД уставки
        /// </summary>
        public static SettingsNew GetSetting(int ivaId)
        {
            // Same lookup with a raw integer, so negative values and values of 161 or more throw
            // IndexOutOfRangeException. This overload suits a loop from 0 to GetSettings().Length
            // - 1, where unfilled slots come back as null.
            return AddrToUst[ivaId];
        }

        /// <summary>
        /// Возвращает массив уставок
        /// </summary>
        /// <returns></returns>
        public static SettingsNew[] GetSettings()
        {
            // Returns the table itself, not a copy. Writing into the returned array replaces what
            // GetSetting and GetAddrSetting see for the rest of the process. At least 16 of its
            // 161 slots stay null, because the static constructor makes 145 assignments and so
            // fills at most 145 slots.
            return AddrToUst;
        }

        /// <summary>
        /// Получение адреса для отправки получения через НМС по логическому идентификатору уставки
        /// </summary>
        /// <param name="ivaId">Логический иденфикатор уставки</param>
        /// <returns> Адрес уставки в устройстве </returns>
        public static ushort GetAddrSetting(IrisO2IdUst ivaId)
        {
            // Checks the slot for null first, so an ID the constructor left empty gives 0 instead
            // of a NullReferenceException. An enum value of 161 or more still throws
            // IndexOutOfRangeException here, before the check.
            if (AddrToUst[(int)ivaId] != null)
                return AddrToUst[(int)ivaId].AddrMb;
            // 0 stands for a missing entry. A caller who must tell that apart from an entry whose
            // AddrMb is 0 has to call GetSetting and test for null.
            return 0;
        }
        /// <summary>
        /// Runs once, after every field initialiser above has built the page arrays,
        /// ListBuffersUsts and the empty AddrToUst array. ListBuffersUsts must stay below the
        /// arrays it lists: an array declared after it would still be null when it was added. Each
        /// statement below writes one slot, so if two statements named the same ID, the later one
        /// would silently replace the earlier. Statements are grouped roughly by first argument,
        /// not by page. Several names used in the page arrays, such as dummy, d_uc1 to d_uc4,
        /// i_stp1, u_stp1 and bg_u1, get no assignment here.
        /// </summary>
        static IrisO2Ust()
        {
            // Entries with no object initialiser set only the five constructor arguments, so
            // ShortName, TypeUst, ParamForCB, groupID and byteSize keep whatever defaults
            // SettingsNew gives them. This group takes first arguments 768 and then 773 to 778.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_disp] = new SettingsNew(768, 0, 1, 1, 1);
            // auto is written among the 77x entries but takes 932. That places it next to address
            // through stopbits (928 to 931) and DISP_P_1U (933). The order of the statements has
            // no effect on the table.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_auto] = new SettingsNew(932, 0, 720, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_zero] = new SettingsNew(773, 1, 180, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_update] = new SettingsNew(774, 1, 180, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_hyst] = new SettingsNew(775, 1, 180, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_bright] = new SettingsNew(776, 1, 180, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_tau] = new SettingsNew(777, 60, 200, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_f] = new SettingsNew(778, 60, 1200, 1, 1);

            // Wherever ParamForCB is set in this file, the third argument equals the list length
            // minus one: here six strings and 5. Adding or removing a string means changing that
            // argument too, or the two go out of step.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_u1_nom] = new SettingsNew(785, 0, 5, 1, 1)
            {
                ShortName = "U1",
                Dimension = "мВ",
                groupID = 0,
                TypeUst = 4,
                ParamForCB = new string[] { "60", "75", "100", "150", "300", "500" },
            };
            // Eight strings and third argument 7. The four nominal entries carry groupID 0 to 3,
            // and the same numbers reappear on U1n, U2n, I1n and I2n below. Changing a groupID
            // here breaks that match.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_u2_nom] = new SettingsNew(786, 0, 7, 1, 1)
            {
                ShortName = "U1",
                Dimension = "В",
                groupID = 1,
                TypeUst = 4,
                ParamForCB = new string[] {"5", "10", "20", "50", "100", "200", "250", "500" },
            };
            // Five strings and third argument 4. The strings are labels, and one of them, "4..20",
            // is not a plain number.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_i1_nom] = new SettingsNew(787, 0, 4, 1, 1)
            {
                ShortName = "U1",
                Dimension = "мА",
                groupID = 2,
                TypeUst = 4,
                ParamForCB = new string[] { "20", "4..20", "100", "200", "500" },
            };
            // Two strings and third argument 1, the shortest list among the four nominal entries.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_i2_nom] = new SettingsNew(788, 0, 1, 1, 1)
            {
                ShortName = "U1",
                Dimension = "А",
                groupID = 3,
                TypeUst = 4,
                ParamForCB = new string[] { "1", "5"}
            };

            // ParamForCB has five items, so indices 0..4, as the limits allow.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_In] = new SettingsNew(790, 0, 4, 1, 1)
            {
                ShortName = "Вход",
                TypeUst = 4,
                ParamForCB = new string[] { "U1", "U2", "I1", "I2", "U2+I2"}
            };
            // k has no object initialiser, so it keeps the default byteSize. The same goes for
            // every entry that does not set byteSize = 4.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_k] = new SettingsNew(809, 0, 9999, 1, 1);

            // BTN_SILENT_MODE, listed on s_pSETTINGS_1_1, is a different ID from BT_silentmode
            // further down. No page array lists BT_silentmode.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_BTN_SILENT_MODE] = new SettingsNew(791, 0, 3, 1, 1);

            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_SYS_dinCount] = new SettingsNew(792, 0, 2, 1, 1);

            // Every TypeUst = 1 entry in this file has the range 0 to 1 in its second and third
            // arguments.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_SYS_RS485] = new SettingsNew(793, 0, 1, 1, 1)
            {
                TypeUst = 1
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_SYS_Tcomp] = new SettingsNew(794, 0, 1, 1, 1)
            {
                TypeUst = 1
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_SYS_ADCcomp] = new SettingsNew(795, 0, 1, 1, 1)
            {
                TypeUst = 1
            };

            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_m] = new SettingsNew(796, 0, 1, 1, 1);
            // Each fractional lower bound in this file comes with a fifth argument that turns it
            // into a whole number when the two are multiplied. Here 0.1 × 10 = 1 and 0.5 × 10 = 5.
            // Later, db_i gives 0.002 × 1000 = 2.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_SYS_sec_sign] = new SettingsNew(797, 0.1, 0.5, 1, 10);
            // TypeUst = 4 with no ParamForCB, like OSCch and the SYS_time and d_ groups below.
            // Only seven TypeUst = 4 entries supply a list.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_SYS_doutCount] = new SettingsNew(798, 0, 3, 1, 1)
            {
                TypeUst = 4
            };
            // DopTexBefore is set on five entries: this one and d_nm_auto use "/", U2n and I2n use
            // " /", and I1n_low uses "...". groupID 0 here matches u1_nom and U1n.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_SYS_d_b] = new SettingsNew(807, 0, 1, 1, 1)
            {
                TypeUst = 4,
                DopTexBefore = "/",
                groupID = 0,
                ParamForCB = new string[] {"В", "А"}
            };

            // Three strings and third argument 2. groupID 2 matches i1_nom, I1n and I1n_low.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_SYS_d_nm_auto] = new SettingsNew(808, 0, 2, 1, 1)
            {
                TypeUst = 4,
                DopTexBefore = "/",
                groupID = 2,
                ParamForCB = new string[] {"А", "В", "–"}
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_BLINK_INDICATOR] = new SettingsNew(799, 0, 1, 1, 1)
            {
                TypeUst = 1
            };
            // dP and OSCt_a differ from the plain integer entries only in their fifth argument,
            // 10. OSCt_a's lower bound 0.1 gives 1 when multiplied by it.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_dP] = new SettingsNew(800, 0, 10, 1, 10);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_OSCt_a] = new SettingsNew(801, 0.1, 30, 1, 10);

            // The OSC group takes first arguments 802 to 805. OSC_min_t is set here but appears on
            // no page array, so code that walks ListBuffersUsts never reaches it.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_OSC_length] = new SettingsNew(802, 0, 5, 1, 10);
            // OSCd is the only entry in this file whose fourth argument is not 1. It is 25,
            // matching its bounds of 25 and 100.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_OSCd] = new SettingsNew(803, 25, 100, 25, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_OSC_min_t] = new SettingsNew(804, 0, 30, 1, 10);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_OSCch] = new SettingsNew(805, 0, 1, 1, 1) { TypeUst = 4 };

            // The SYS_time group takes first arguments 816 to 820 and then 822. No statement in
            // this file takes 821.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_SYS_time_lpress] = new SettingsNew(816, 0, 1, 1, 1) { TypeUst = 1 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_SYS_time_dbl] = new SettingsNew(817, 0, 2, 1, 1) { TypeUst = 4 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_SYS_time_dbl2] = new SettingsNew(818, 0, 2, 1, 1) { TypeUst = 4 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_SYS_time_dvr] = new SettingsNew(819, 0, 2, 1, 1) { TypeUst = 4 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_SYS_time_r1] = new SettingsNew(820, 0, 2, 1, 1) { TypeUst = 4 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_SYS_time_r2] = new SettingsNew(822, 0, 1, 1, 1) { TypeUst = 1 };

            // d_m through d_ic3 take 832 to 836, and d_uc5 takes 837. prot_60870_5_101 is written
            // here but takes 854, between db_power (853) and 101_AOS_type (855).
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_d_m] = new SettingsNew(832, 0, 2, 1, 1) { TypeUst = 4 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_d_c] = new SettingsNew(833, 0, 2, 1, 1) { TypeUst = 4 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_d_ic1] = new SettingsNew(834, 0, 2, 1, 1) { TypeUst = 4 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_d_ic2] = new SettingsNew(835, 0, 2, 1, 1) { TypeUst = 4 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_d_ic3] = new SettingsNew(836, 0, 2, 1, 1) { TypeUst = 4 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_d_uc5] = new SettingsNew(837, 0, 1, 1, 1) { TypeUst = 1 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_prot_60870_5_101] = new SettingsNew(854, 0, 1, 1, 1);

            // 0xfffe is 65534, and both bounds start at 1. Neither chAd nor asduAd accepts 0 or
            // 65535.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_chAd] = new SettingsNew(838, 1, 0xfffe, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_asduAd] = new SettingsNew(839, 1, 0xfffe, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_chL] = new SettingsNew(840, 1, 2, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_asduL] = new SettingsNew(841, 1, 2, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_cotL] = new SettingsNew(842, 1, 2, 1, 1);
            // ioaL is the only length entry in this run with a lower bound of 2. chL, asduL and
            // cotL run 1 to 2.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_ioaL] = new SettingsNew(843, 2, 3, 1, 1);
            // acceptTimeout and repeatTimeout share the same bounds, 50 to 2000, with fifth
            // argument 1.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_acceptTimeout] = new SettingsNew(844, 50, 2000, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_repeatTimeout] = new SettingsNew(845, 50, 2000, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_useSingleCharACK] = new SettingsNew(846, 0, 1, 1, 1) { TypeUst = 1 };
            // The float bounds multiplied by the fifth argument 10 give 5 to 65535. The top of
            // that range is the largest unsigned 16-bit value.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_linkTimeout] = new SettingsNew(847, 0.5f, 6553.5f, 1, 10);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_useSpontaneous] = new SettingsNew(848, 0, 1, 1, 1) { TypeUst = 1 };
            // Each of these four lower bounds multiplied by its fifth argument gives a small whole
            // number: 0.002 × 1000 = 2, 0.2 × 10 = 2, 0.01 × 100 = 1, 0.005 × 1000 = 5.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_db_i] = new SettingsNew(849, 0.002, 5, 1, 1000);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_db_u] = new SettingsNew(850, 0.2, 400, 1, 10);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_db_f] = new SettingsNew(851, 0.01, 50, 1, 100);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_db_cosFi] = new SettingsNew(852, 0.005, 1, 1, 1000);

            // The s_pSETTINGS_101addition entries take first arguments 1304 to 1310 in the same
            // order as that array. Only clearbuf sets TypeUst = 1. The three flag entries share
            // its 0 to 1 range but keep the default TypeUst.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_101_clearbuf] = new SettingsNew(1304, 0, 1, 1, 1) { TypeUst = 1 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_db_i_flag] = new SettingsNew(1305, 0, 1, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_db_u_flag] = new SettingsNew(1306, 0, 1, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_db_f_flag] = new SettingsNew(1307, 0, 1, 1, 1);
            // The three relative entries run 1 to 500 with fifth argument 100. Multiplied out,
            // that gives 100 to 50000.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_db_i_rel] = new SettingsNew(1308, 1, 500, 1, 100);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_db_u_rel] = new SettingsNew(1309, 1, 500, 1, 100);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_db_f_rel] = new SettingsNew(1310, 1, 500, 1, 100);

            // byteSize = 4 goes with the largest bound in the 101 group: 6000 × 100 = 600000,
            // which is more than 65535.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_db_power] = new SettingsNew(853, 1.5f, 6000f, 1, 100)
                    {
                        byteSize = 4
                    };
            // These three entries have no object initialiser. Their upper bounds are 1, 360 and
            // 6000.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_101_AOS_type] = new SettingsNew(855, 0, 1, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_101_backgroundPeriodSec] = new SettingsNew(856, 0, 360, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_101_timesyncPeriodMin] = new SettingsNew(857, 0, 6000, 1, 1);

            // Serial settings take 928 to 931. speed and parity are plain integer ranges (0 to 6
            // and 0 to 2) with no ParamForCB, so no labels come from this table for them.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_address] = new SettingsNew(928, 1, 246, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_speed] = new SettingsNew(929, 0, 6, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_parity] = new SettingsNew(930, 0, 2, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_stopbits] = new SettingsNew(931, 1, 2, 1, 1);

            // IVA_ID_SET_SYS_size keeps that prefix, unlike the other IDs. Its range is 115 to
            // 120, and it heads s_pSETTINGS_5.
            AddrToUst[(int)IrisO2IdUst.IVA_ID_SET_SYS_size] = new SettingsNew(944, 115, 120, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_SYS_power] = new SettingsNew(945, 24, 220, 1, 1);

            // BT_silentmode and BT_switch_on (946, 947) appear on no page array.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_BT_silentmode] = new SettingsNew(946, 0, 1, 1, 1);

            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_BT_switch_on] = new SettingsNew(947, 0, 1, 1, 1);

            // time_bt_min and bt_off are on s_pSETTINGS_4. BT_Analog_side and BT_enable are on no
            // page array.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_time_bt_min] = new SettingsNew(950, 0, 1, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_bt_off] = new SettingsNew(951, 0, 1, 1, 1) { TypeUst = 1 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_BT_Analog_side] = new SettingsNew(952, 0, 1, 1, 1) { TypeUst = 1 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_BT_enable] = new SettingsNew(956, 0, 1, 1, 1);

            // 268435455 is 2^28 − 1, which does not fit in two bytes, so byteSize = 4 is set. The
            // three btname entries take first arguments 976, 978 and 980, two apart.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_btname0] = new SettingsNew(976, 0, 268435455, 1, 1)
            {
                byteSize = 4
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_btname1] = new SettingsNew(978, 0, 268435455, 1, 1)
            {
                byteSize = 4
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_btname2] = new SettingsNew(980, 0, 268435455, 1, 1)
            {
                byteSize = 4
            };

            // The six alarm entries take 1024 to 1034, two apart, each with byteSize = 4. No page
            // array lists them.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_alarm_Imax] = new SettingsNew(1024, 0, 200, 1, 10)
            {
                byteSize = 4
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_alarm_Imin] = new SettingsNew(1026, 0, 200, 1, 10)
            {
                byteSize = 4
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_alarm_Umax] = new SettingsNew(1028, 0, 200, 1, 10)
            {
                byteSize = 4
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_alarm_Umin] = new SettingsNew(1030, 0, 200, 1, 10)
            {
                byteSize = 4
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_alarm_timer] = new SettingsNew(1032, 0, 200, 1, 10)
            {
                byteSize = 4
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_reset_alarm] = new SettingsNew(1034, 0, 200, 1, 10)
            {
                byteSize = 4
            };

            // 750000 × 1000 = 750000000, which needs four bytes. U1n, U2n, I1n and I2n take 1036
            // to 1042, two apart. ShortName and groupID here line up with the nominal entries
            // above.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_U1n] = new SettingsNew(1036, 0.06, 750000f, 1, 1000)
            {
                byteSize = 4,
                ShortName = "U1",
                groupID = 0
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_U2n] = new SettingsNew(1038, 1, 750000, 1, 1)
            {
                byteSize = 4,
                ShortName = "U2",
                Dimension = "В",
                groupID = 1,
                DopTexBefore = " /"
            };
            // 0.02 × 100 = 2 and 40000 × 100 = 4000000, so I1n also needs four bytes.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_I1n] = new SettingsNew(1040, 0.02, 40000f, 1, 100)
            {
                byteSize = 4,
                ShortName = "I1",
                groupID = 2
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_I2n] = new SettingsNew(1042, 1, 40000, 1, 1)
            {
                byteSize = 4,
                ShortName = "I2",
                Dimension = "А",
                groupID = 3,
                DopTexBefore = " /"
            };
            // This is the only entry in the nominal group whose range goes below zero: −40000 to
            // 40000, or −4000000 to 4000000 after multiplying by 100. It takes 1056, apart from
            // the 1036 to 1042 run, and is on both FastSettings and s_pSETTINGS_8.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_I1n_low] = new SettingsNew(1056, -40000, 40000, 1, 100)
            {
                byteSize = 4,
                ShortName = "I1min",
                groupID = 2,
                DopTexBefore = "..."
            };

            // OSCmat takes 1044, between I2n (1042) and OSCmatDi (1046), which keeps every
            // four-byte entry in this range two apart.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_OSCmat] = new SettingsNew(1044, 0, 255, 1, 1)
            {
                byteSize = 4,
                ShortName = "Маска ПО для осциллографа"
            };

            // The OSC thresholds take 1152 to 1158, two apart. They share the ±600 range and the
            // fifth argument 1000 with the voltage thresholds of the outputs below.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_OSC_min_u] = new SettingsNew(1152, -600, 600, 1, 1000)
            {
                byteSize = 4,
                ShortName = "Umin"
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_OSC_min_i] = new SettingsNew(1154, -600, 600, 1, 1000)
            {
                byteSize = 4,
                ShortName = "Imin"
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_OSC_max_u] = new SettingsNew(1156, -600, 600, 1, 1000)
            {
                byteSize = 4,
                ShortName = "Umax"
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_OSC_max_i] = new SettingsNew(1158, -600, 600, 1, 1000)
            {
                byteSize = 4,
                ShortName = "Imax"
            };

            // DISP_P_1U takes 933. Its partner DISP_P_1I is set at the very end of the
            // constructor, with 789.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DISP_P_1U] = new SettingsNew(933, 0, 1, 1, 1) { TypeUst = 1 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DSP] = new SettingsNew(934, 0, 3, 1, 1);

            // The first output's block takes 1280 to 1287. Each output block has the same layout
            // in the same order as its s_pSETTINGS_DOn array: four 0/1 flags, two times of 0 to
            // 9999 with fifth argument 100, a mask up to 2147483647 (int.MaxValue), and a 0/1 Ext
            // flag.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DOlogic0] = new SettingsNew(1280, 0, 1, 1, 1) { TypeUst = 1 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DOttype0] = new SettingsNew(1281, 0, 1, 1, 1) { TypeUst = 1 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DOrtype0] = new SettingsNew(1282, 0, 1, 1, 1) { TypeUst = 1 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DOinv0] = new SettingsNew(1283, 0, 1, 1, 1) { TypeUst = 1 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DOttime0] = new SettingsNew(1284, 0, 9999, 1, 100);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DOrtime0] = new SettingsNew(1285, 0, 9999, 1, 100);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_PO_DOmat0] = new SettingsNew(1286, 0, 2147483647, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_PO_DOmat0Ext] = new SettingsNew(1287, 0, 1, 1, 1) { TypeUst = 1 };

            // The second output's block takes 1296 to 1303, 16 above the first.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DOlogic1] = new SettingsNew(1296, 0, 1, 1, 1) { TypeUst = 1 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DOttype1] = new SettingsNew(1297, 0, 1, 1, 1) { TypeUst = 1 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DOrtype1] = new SettingsNew(1298, 0, 1, 1, 1) { TypeUst = 1 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DOinv1] = new SettingsNew(1299, 0, 1, 1, 1) { TypeUst = 1 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DOttime1] = new SettingsNew(1300, 0, 9999, 1, 100);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DOrtime1] = new SettingsNew(1301, 0, 9999, 1, 100);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_PO_DOmat1] = new SettingsNew(1302, 0, 2147483647, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_PO_DOmat1Ext] = new SettingsNew(1303, 0, 1, 1, 1) { TypeUst = 1 };

            // The third output's block takes 1312 to 1319, another 16 higher. It skips 1311, which
            // lies just past the 101addition entries.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DOlogic2] = new SettingsNew(1312, 0, 1, 1, 1) { TypeUst = 1 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DOttype2] = new SettingsNew(1313, 0, 1, 1, 1) { TypeUst = 1 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DOrtype2] = new SettingsNew(1314, 0, 1, 1, 1) { TypeUst = 1 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DOinv2] = new SettingsNew(1315, 0, 1, 1, 1) { TypeUst = 1 };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DOttime2] = new SettingsNew(1316, 0, 9999, 1, 100);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DOrtime2] = new SettingsNew(1317, 0, 9999, 1, 100);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_PO_DOmat2] = new SettingsNew(1318, 0, 2147483647, 1, 1);
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_PO_DOmat2Ext] = new SettingsNew(1319, 0, 1, 1, 1) { TypeUst = 1 };

            // Threshold entries for the outputs take 1088 to 1110, two apart, four per output in
            // the order min_u, min_i, max_u, max_i. Voltage bounds are ±600 and current bounds ±6,
            // all with fifth argument 1000.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DO_min_u0] = new SettingsNew(1088, -600, 600, 1, 1000)
            {
                byteSize = 4,
                ShortName = "Umin"
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DO_min_i0] = new SettingsNew(1090, -6, 6, 1, 1000)
            {
                byteSize = 4,
                ShortName = "Imin"
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DO_max_u0] = new SettingsNew(1092, -600, 600, 1, 1000)
            {
                byteSize = 4,
                ShortName = "Umax"
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DO_max_i0] = new SettingsNew(1094, -6, 6, 1, 1000)
            {
                byteSize = 4,
                ShortName = "Imax"
            };


            // The second output's thresholds continue the same spacing, 1096 to 1102.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DO_min_u1] = new SettingsNew(1096, -600, 600, 1, 1000)
            {
                byteSize = 4,
                ShortName = "Umin"
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DO_min_i1] = new SettingsNew(1098, -6, 6, 1, 1000)
            {
                byteSize = 4,
                ShortName = "Imin"
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DO_max_u1] = new SettingsNew(1100, -600, 600, 1, 1000)
            {
                byteSize = 4,
                ShortName = "Umax"
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DO_max_i1] = new SettingsNew(1102, -6, 6, 1, 1000)
            {
                byteSize = 4,
                ShortName = "Imax"
            };
            // The third output's thresholds take 1104 to 1110.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DO_min_u2] = new SettingsNew(1104, -600, 600, 1, 1000)
            {
                byteSize = 4,
                ShortName = "Umin"
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DO_min_i2] = new SettingsNew(1106, -6, 6, 1, 1000)
            {
                byteSize = 4,
                ShortName = "Imin"
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DO_max_u2] = new SettingsNew(1108, -600, 600, 1, 1000)
            {
                byteSize = 4,
                ShortName = "Umax"
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DO_max_i2] = new SettingsNew(1110, -6, 6, 1, 1000)
            {
                byteSize = 4,
                ShortName = "Imax"
            };

            // The s_pSETTINGS_MASKS_DI entries take 1046 to 1054, two apart, each with byteSize =
            // 4. This fills the gap between OSCmat (1044) and I1n_low (1056).
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_OSCmatDi] = new SettingsNew(1046, 0, 2147483647, 1, 1)
            {
                byteSize = 4
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_MAX_reset] = new SettingsNew(1048, 0, 2147483647, 1, 1)
            {
                byteSize = 4
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DO_reset0] = new SettingsNew(1050, 0, 2147483647, 1, 1)
            {
                byteSize = 4
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DO_reset1] = new SettingsNew(1052, 0, 2147483647, 1, 1)
            {
                byteSize = 4
            };
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DO_reset2] = new SettingsNew(1054, 0, 2147483647, 1, 1)
            {
                byteSize = 4
            };

            // Written last, but its first argument 789 sits between i2_nom (788) and In (790). It
            // uses the same TypeUst = 1 and 0 to 1 range as DISP_P_1U.
            AddrToUst[(int)IrisO2IdUst.IRISO2_ID_SET_DISP_P_1I] = new SettingsNew(789, 0, 1, 1, 1) { TypeUst = 1 };
        }
    }
}
