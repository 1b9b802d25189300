/*
 * Builds a small static settings table for ИРИС-О, indexed by IrisNinjaIdUst value, and lists
 * which ids form each group read together. The static constructor fills the table once with one
 * SettingsNew per id and leaves every other slot null. GetSetting, GetSettings and GetAddrSetting
 * only read that table. ListBuffersUsts and FastSettings hold ids only, and the matching entries
 * come from the table.
 */
using System.Collections.Generic;

namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Таблица уставок ИРИС-О в простейшем виде: регистры и пределы те же, что у одноимённых
    /// уставок ИРИС-МИ (IvaUst). Настоящая карта ИРИС-О в проект не входит.
    /// </summary>
    public static class IrisNinjaUst
    {
        /// <summary>
        /// Группа уставок в соседних регистрах, читаемая одним запросом, и уровень доступа на запись.
        /// </summary>
        public class UstsBuffer
        {
            /// <summary>
            /// The ids follow the ascending first constructor arguments set in the static
            /// constructor. For example, the first buffer runs 768, 769, 770, then a dummy where
            /// 771 has no entry, then 772 to 782.
            /// </summary>
            public IrisNinjaIdUst[] settings;
            /// <summary>
            /// Holds an MMBaseDevice.ACCESS_LEVEL value cast to int; all three buffers here use
            /// ACL_1_WRITE.
            /// </summary>
            public int acl;
        }

        /// <summary>
        /// Holds the same ids, in the same order, as Iris120Ust.FastSettings, but under this enum.
        /// </summary>
        public static IrisNinjaIdUst[] FastSettings =
        {
            IrisNinjaIdUst.NINJA_ID_SET_U1n,
            IrisNinjaIdUst.NINJA_ID_SET_U2n,
            IrisNinjaIdUst.NINJA_ID_SET_I1n,
            IrisNinjaIdUst.NINJA_ID_SET_I2n,
            IrisNinjaIdUst.NINJA_ID_SET_md,
            IrisNinjaIdUst.NINJA_ID_SET_btname0,
            IrisNinjaIdUst.NINJA_ID_SET_btname1,
            IrisNinjaIdUst.NINJA_ID_SET_btname2,
        };

        /// <summary>
        /// The three buffers cover entries at 768–782, 783–792 and 976–981. Inside a buffer, a
        /// four-byte entry covers two registers, so U1n at 783 is followed by U2n at 785, and
        /// btname2 at 980 ends the third buffer at 981.
        /// </summary>
        public static List<UstsBuffer> ListBuffersUsts = new List<UstsBuffer>()
        {
            new UstsBuffer
            {
                acl = (int)MMBaseDevice.ACCESS_LEVEL.ACL_1_WRITE,
                settings = new[]
                {
                    IrisNinjaIdUst.NINJA_ID_SET_SYS_RS485,
                    IrisNinjaIdUst.NINJA_ID_SET_SYS_COLOR,
                    IrisNinjaIdUst.NINJA_ID_SET_SYS_OSC,
                    IrisNinjaIdUst.NINJA_ID_SET_dummy,
                    IrisNinjaIdUst.NINJA_ID_SET_SYS_time_2,
                    IrisNinjaIdUst.NINJA_ID_SET_SYS_time_lpress,
                    IrisNinjaIdUst.NINJA_ID_SET_SYS_time_dbl,
                    IrisNinjaIdUst.NINJA_ID_SET_SYS_time_dbl2,
                    IrisNinjaIdUst.NINJA_ID_SET_SYS_time_dvr,
                    IrisNinjaIdUst.NINJA_ID_SET_SYS_time_r1,
                    IrisNinjaIdUst.NINJA_ID_SET_SYS_time_r2,
                    IrisNinjaIdUst.NINJA_ID_SET_SYS_DGs,
                    IrisNinjaIdUst.NINJA_ID_SET_SYS_DGt,
                    IrisNinjaIdUst.NINJA_ID_SET_tn,
                    IrisNinjaIdUst.NINJA_ID_SET_tt,
                }
            },
            new UstsBuffer
            {
                acl = (int)MMBaseDevice.ACCESS_LEVEL.ACL_1_WRITE,
                settings = new[]
                {
                    IrisNinjaIdUst.NINJA_ID_SET_U1n,
                    IrisNinjaIdUst.NINJA_ID_SET_U2n,
                    IrisNinjaIdUst.NINJA_ID_SET_U2nd,
                    IrisNinjaIdUst.NINJA_ID_SET_I1n,
                    IrisNinjaIdUst.NINJA_ID_SET_I2n,
                    IrisNinjaIdUst.NINJA_ID_SET_pwd,
                    IrisNinjaIdUst.NINJA_ID_SET_md,
                    IrisNinjaIdUst.NINJA_ID_SET_dP,
                    IrisNinjaIdUst.NINJA_ID_SET_f,
                }
            },
            new UstsBuffer
            {
                acl = (int)MMBaseDevice.ACCESS_LEVEL.ACL_1_WRITE,
                settings = new[]
                {
                    IrisNinjaIdUst.NINJA_ID_SET_btname0,
                    IrisNinjaIdUst.NINJA_ID_SET_btname1,
                    IrisNinjaIdUst.NINJA_ID_SET_btname2,
                }
            },
        };

        /// <summary>
        /// A length of 225 covers the highest id, 169. Slots for ids not set in the static
        /// constructor, including dummy (101), stay null.
        /// </summary>
        private static SettingsNew[] AddrToUst = new SettingsNew[225];

        /// <summary>
        /// An id of 225 or more throws IndexOutOfRangeException; an id within range that has no
        /// entry returns null.
        /// </summary>
        public static SettingsNew GetSetting(IrisNinjaIdUst id)
        {
            return AddrToUst[(int)id];
        }

        public static SettingsNew GetSetting(int id)
        {
            return AddrToUst[id];
        }

        /// <summary>
        /// Returns the live array, not a copy, so writing into it changes later lookups.
        /// </summary>
        public static SettingsNew[] GetSettings()
        {
            return AddrToUst;
        }

        /// <summary>
        /// 0 для идентификатора без записи.
        /// </summary>
        public static ushort GetAddrSetting(IrisNinjaIdUst id)
        {
            // The dummy id gives 0 here, while an id outside 0 to 224 still throws before ?. is
            // reached.
            return AddrToUst[(int)id]?.AddrMb ?? 0;
        }

        /// <summary>
        /// Each entry is keyed by casting its id, so changing an enum value moves the entry with it
        /// and lookups stay consistent, provided every value stays below 225.
        /// </summary>
        static IrisNinjaUst()
        {
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_SYS_RS485] = new SettingsNew(768, 0, 1, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_SYS_COLOR] = new SettingsNew(769, 0, 1, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_SYS_OSC] = new SettingsNew(770, 0, 1, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_SYS_time_2] = new SettingsNew(772, 2, 60, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_SYS_time_lpress] = new SettingsNew(773, 1, 180, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_SYS_time_dbl] = new SettingsNew(774, 1, 180, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_SYS_time_dbl2] = new SettingsNew(775, 1, 180, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_SYS_time_dvr] = new SettingsNew(776, 1, 180, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_SYS_time_r1] = new SettingsNew(777, 60, 200, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_SYS_time_r2] = new SettingsNew(778, 60, 1200, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_SYS_DGs] = new SettingsNew(779, 50, 50, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_SYS_DGt] = new SettingsNew(780, 10, 10, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_tn] = new SettingsNew(781, 0, 1, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_tt] = new SettingsNew(782, 0, 1, 1, 1);
            // byteSize 4 makes U1n span 783 and 784, which is why U2n starts at 785. Its third
            // argument, 750000, is larger than 65535.
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_U1n] = new SettingsNew(783, 100, 750000, 1, 1) { byteSize = 4 };
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_U2n] = new SettingsNew(785, 0, 2, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_U2nd] = new SettingsNew(786, 0, 2, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_I1n] = new SettingsNew(787, 1, 40000, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_I2n] = new SettingsNew(788, 0, 1, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_pwd] = new SettingsNew(789, 0, 9999, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_md] = new SettingsNew(790, 0, 5, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_dP] = new SettingsNew(791, 0, 3, 1, 1);
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_f] = new SettingsNew(792, 0, 1, 1, 1);
            // The btname entries are four bytes each, so their addresses are two apart: 976, 978,
            // 980. 268435455 equals 0x0FFFFFFF, the same bound given to index 264 in Iris120Ust.
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_btname0] = new SettingsNew(976, 0, 268435455, 1, 1) { byteSize = 4 };
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_btname1] = new SettingsNew(978, 0, 268435455, 1, 1) { byteSize = 4 };
            AddrToUst[(int)IrisNinjaIdUst.NINJA_ID_SET_btname2] = new SettingsNew(980, 0, 268435455, 1, 1) { byteSize = 4 };
        }
    }
}
