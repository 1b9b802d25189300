/*
 * Numbers the ИРИС-О settings. Each value is used directly as an index into IrisNinjaUst's table,
 * so gaps such as 3, 15 and 25 to 100 are simply unused slots there. Every value must stay below
 * that table's length of 225.
 */
namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Идентификаторы уставок ИРИС-О: значения те же, что у одноимённых IvaIdUst.
    /// </summary>
    public enum IrisNinjaIdUst
    {
        NINJA_ID_SET_SYS_RS485 = 0,
        NINJA_ID_SET_SYS_COLOR = 1,
        NINJA_ID_SET_SYS_OSC = 2,
        NINJA_ID_SET_SYS_time_2 = 4,
        NINJA_ID_SET_SYS_time_lpress = 5,
        NINJA_ID_SET_SYS_time_dbl = 6,
        NINJA_ID_SET_SYS_time_dbl2 = 7,
        NINJA_ID_SET_SYS_time_dvr = 8,
        NINJA_ID_SET_SYS_time_r1 = 9,
        NINJA_ID_SET_SYS_time_r2 = 10,
        NINJA_ID_SET_SYS_DGs = 11,
        NINJA_ID_SET_SYS_DGt = 12,
        NINJA_ID_SET_tn = 13,
        NINJA_ID_SET_tt = 14,
        NINJA_ID_SET_U1n = 16,
        NINJA_ID_SET_U2n = 17,
        NINJA_ID_SET_U2nd = 18,
        NINJA_ID_SET_I1n = 19,
        NINJA_ID_SET_I2n = 20,
        NINJA_ID_SET_pwd = 21,
        NINJA_ID_SET_md = 22,
        NINJA_ID_SET_dP = 23,
        NINJA_ID_SET_f = 24,
        /// <summary>
        /// No entry is created for this value in IrisNinjaUst, so it only marks a position inside a
        /// buffer's id list.
        /// </summary>
        NINJA_ID_SET_dummy = 101,
        NINJA_ID_SET_btname0 = 167,
        NINJA_ID_SET_btname1 = 168,
        NINJA_ID_SET_btname2 = 169,
    }
}
