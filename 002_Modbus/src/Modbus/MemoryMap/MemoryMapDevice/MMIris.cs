/*
 * Maps a device's Modbus register and file interface onto the MMBaseDevice API: each method turns
 * a call into one or more requests through the inherited modbusTransport and decodes the reply
 * bytes into numbers, flags, dates or structures. Reads report failure by returning null, 0, -1 or
 * an empty string, depending on the method, and several commands return true whatever the reply.
 * Settings travel as an int array of 171 slots indexed by IvaIdUst value; GetSettings and
 * LoadSettings fill it, and SetSettings and its private helpers write it back, taking register
 * addresses from IvaUst.GetAddrSetting. Many commands are single values written to register
 * 0x0001. Files move through user function 65 as open, block read or write, close and, for the
 * project file, apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IrisTransport;
using System.IO;
using System.Security.Cryptography;

using Modbus.ModbusClient.MemoryMapDevice;
using Modbus.ModbusClientNS;

namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Fixes the device-specific counts and address bases that the overridden methods use. The base
    /// class supplies modbusTransport, idDevice_ and ADDR_ID_DEVICE.
    /// </summary>
    public class MMIris : MMBaseDevice
    {
        #region Constants
       
        // Count amount BLINKERS
        public override int COUNT_BLINKERS { get { return 7; } }
        // Count data analog signal
        public override int COUNT_ADC { get { return 6; } }
        // Count amount AOS
        public override int COUNT_AOS { get { return 12; } }
        // Count amount DI
        public override int COUNT_DI { get { return 1; } }
        // Count amount DO
        public override int COUNT_DO { get { return 1; } }
        // Count amount BOS
        public override int COUNT_BOS { get { return 11; } }
        // Count amount signals diods
        public override int COUNT_DIODS { get { return 6; } }
        // Count amount BIS
        public override int COUNT_BIS { get { return 24; } }

        /// <summary>
        /// Length of the GetSignalssSelfDiagnostic result. That method skips five bit positions, so
        /// filling 17 signals consumes bit indexes 0 to 21.
        /// </summary>
        public override int COUNT_SIGN_DIAG { get { return 17; } }

        /// <summary>
        /// Base register of the maximeter table. Each entry is 8 registers (16 bytes), so
        /// GetMaximetrs' 112-register read covers 14 entries from 0x168 through 0x1D7.
        /// </summary>
        public override int ADDR_MAXIM { get { return 0x168; } }
        
        // Start addres of all aos data
        public override int StartAddrAosData { get { return 0x1100; } }
        // Length one data
        public override int LengthOneData { get { return 96; } }
        // Start addres of all aos settings
        public override int StartAddrAosSettings { get { return 0x14E0; } }
        // Start addres of all settings cos (secondary)
        public override int StartAddrSettingsCos { get { return 0x1F00; } }
        // Length one setting
        public override int LengthOneSetting { get { return 256; } }
        #endregion Constants

        /// <summary>
        /// Returns the id stored by the constructor without asking the device; GetId is the method
        /// that reads an id from the device.
        /// </summary>
        public override uint IdDevice { get { return idDevice_; } }
       
        /// <summary>
        /// Runs the base constructor first, then records this device kind's id in the inherited
        /// idDevice_ field that IdDevice returns.
        /// </summary>
        public MMIris()
            : base()
        {
            idDevice_ = (uint)MemoryMapId.MB_ID_IRIS;
        }


        /// <summary>
        /// Reads the single register at ADDR_ID_DEVICE and joins its two bytes into one word. A
        /// failed request returns 0, which a caller cannot tell apart from a device reporting id 0.
        /// </summary>
        public override UInt16 GetId()
        {
            // This two-byte array is replaced by the transport's reply on the next line, so its
            // size puts no limit on the reply.
            Byte[] mess = new Byte[2];

            mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
            (UInt16)MMBaseDevice.ADDR_ID_DEVICE,
            1);

            if (mess == null)
                return 0;
            return Utility.Convert.GetWord(mess[0], mess[1]);
        }

        /// <summary>
        /// Reads the two registers after ADDR_ID_DEVICE and combines their four bytes with
        /// GetDWord. As with GetId, 0 stands both for a failed read and for serial number 0.
        /// </summary>
        public override Int32 GetSerialNum()
        {
            Byte[] mess = new Byte[2];

            mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (UInt16)(ADDR_ID_DEVICE + 1),
                2);

            if (mess == null)
                return 0;
            return Utility.Convert.GetDWord(mess, 0);
        }

        /// <summary>
        /// Splits the 32-bit value into registers with GetWords and writes them to the two
        /// registers GetSerialNum reads. The reply is not checked, so a failed write goes
        /// unreported.
        /// </summary>
        public override void SetSerialNum(UInt32 SerialNum)
        {
            UInt16[] mess = Utility.Convert.GetWords(SerialNum);

            modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                (UInt16)(ADDR_ID_DEVICE + 1),
                mess.Length,
                mess);
        }
        
        /// <summary>
        /// Only text that UInt32.TryParse accepts is written. Input such as an empty string, "-5"
        /// or "4294967296" is ignored and nothing is sent.
        /// </summary>
        public override void SetSerialNum(String SerialNum)
        {
            UInt32 val;
            if (UInt32.TryParse(SerialNum, out val))
            {
                this.SetSerialNum(val);
            }
        }

        /// <summary>
        /// Register 261 packs major, revision and branch into its first two bytes as 5 + 5 + 6
        /// bits, and the next word is a further revision number. Example: bytes 0x29, 0x85 give 5
        /// from the top five bits, rev ((0x29&lt;&lt;2)|(0x85&gt;&gt;6))&amp;0x1F = 6, and
        /// 0x85&amp;0x3F = 5.
        /// </summary>
        public override String GetVersionPO()
        {
            String version = "";
            int numByte = 0;
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (UInt16)261, 3);

            // Three registers give six bytes. This length check guards the indexing below, so a
            // failed or short reply yields the empty string.
            if (mess != null && mess.Length >= 6)
            {
                int ver = mess[numByte] >> 3;
                int rev = ((mess[numByte] << 2) | (mess[numByte + 1] >> 6)) & 0x1F;
                int brf = mess[numByte + 1] & 0x3F;
                // The second register is the last field of the string, the same value
                // GetVersionPORev returns on its own.
                int rev_kx = Utility.Convert.GetWord(mess[2], mess[3]);
                version = ver.ToString() + "." + rev.ToString() + "." + brf.ToString() + "." + rev_kx.ToString();
            }
            return version;
        }

        /// <summary>
        /// Sends the same three-register read at 261 as GetVersionPO but returns only the word in
        /// bytes 2 and 3. A failed or short reply gives 0.
        /// </summary>
        public override Int32 GetVersionPORev()
        {
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (UInt16)261, 3);

            if (mess != null && mess.Length >= 6)
            {
                return Utility.Convert.GetWord(mess[2], mess[3]);
            }

            return 0;
        }

        public override String GetVersionBLE()
        {
            String version = "";
            int numByte = 0;
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                 (UInt16)2304, 4);

            if (mess != null && mess.Length >= 8)
            {
                int ved_apl = Utility.Convert.GetWord(mess[numByte], mess[numByte + 1]);
                // numByte steps two bytes per register, so the four values come from offsets 0, 2,
                // 4 and 6.
                numByte += 2;
                int ver = Utility.Convert.GetWord(mess[numByte], mess[numByte + 1]);
                numByte += 2;
                int revision = Utility.Convert.GetWord(mess[numByte], mess[numByte + 1]);
                numByte += 2;
                int rev_kx = Utility.Convert.GetWord(mess[numByte], mess[numByte + 1]);
                numByte += 2;
                version = ved_apl.ToString() + "." + ver.ToString() + "." + revision.ToString() + "." + rev_kx.ToString();
            }
            return version;
        }

        /// <summary>
        /// Repeats GetVersionBLE's four-register read and returns the fourth word, which is the
        /// last field of that method's string. A failed or short reply gives 0.
        /// </summary>
        public override Int32 GetVersionBLERev()
        {
            int numByte = 0;
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                 (UInt16)2304, 4);

            if (mess != null && mess.Length >= 8)
            {
                UInt16 v1 = (UInt16)Utility.Convert.GetWord(mess[numByte], mess[numByte+1]);
                numByte += 2;
                UInt16 v2 = (UInt16)Utility.Convert.GetWord(mess[numByte], mess[numByte+1]);
                numByte += 2;
                UInt16 v3 = (UInt16)Utility.Convert.GetWord(mess[numByte], mess[numByte+1]);
                numByte += 2;
                UInt16 revKx = (UInt16)Utility.Convert.GetWord(mess[numByte], mess[numByte+1]);
                numByte += 2;
                return (Int32)revKx;
            }
            return 0;
        }

        // Дата производства устройства
        public override DateTime GetDateTimeProductionDevice()
        {
            // The two registers from 259 hold the date in bytes 0 and 1 and the time in bytes 2
            // and 3, packed the way SetDateTimeProductionDevice writes them.
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                       (UInt16)259, 2);

            // A failed read returns default(DateTime), midnight on 1 January of year 1, instead of
            // throwing.
            if (mess == null) return new DateTime();

            int numByte = 0;

            // Byte 0 holds the day in its top five bits and the top three month bits in its low
            // three. Byte 1 holds the lowest month bit in its top bit and the year minus 2000 in
            // its low seven. Example: bytes 0x79, 0x97 give day 0x79 >> 3 = 15, month ((0x79 << 1)
            // | 1) & 0x0F = 3 and year 2000 + 0x17 = 2023.
            int day = mess[numByte] >> 3;

            int month = ((mess[numByte] << 1) | (mess[numByte + 1] >> 7)) & 0x0F;
            // Seven bits allow years 2000 to 2127.
            int year = 2000 + (mess[numByte + 1] & 0x7F);
            numByte += 2;
            // Byte 2 is the value SetDateTimeProductionDevice takes from Minute, and byte 3 the
            // value it takes from Hour. So the variable named hour holds the minute and minute
            // holds the hour.
            int hour = mess[numByte++]; 
            int minute = mess[numByte]; 

            // Day or month 0 cannot be passed to DateTime, so each is read as 1.
            if (day == 0)
                day = 1;
            if (month == 0)
                month = 1;

            // Passing minute before hour puts byte 3 in the hour slot and byte 2 in the minute
            // slot, so a value written by SetDateTimeProductionDevice reads back with hour and
            // minute in place. Seconds are not stored and come back as 0. A month above 12, a day
            // past the month's end, an hour above 23 or a minute above 59 makes this constructor
            // throw ArgumentOutOfRangeException.
            DateTime date = new DateTime(year, month, day, minute, hour, 0);
            return date;
        }

        // Задать дату производства устройства
        public override void SetDateTimeProductionDevice(DateTime dateTime)
        {
            // Builds the four bytes in the layout GetDateTimeProductionDevice decodes, then sends
            // them as two registers to 259. Example: 15 March 2023 14:05 gives bytes 0x79, 0x97,
            // 0x05, 0x0E.
            byte[] mess = new byte[4];
            int numByte = 0;

            mess[numByte] = (byte)(dateTime.Day << 3); //дата производства устройства
            // The mask keeps the day bits. The OR drops Month >> 1, at most 6 for December, into
            // the low three bits.
            mess[numByte] = (byte)((mess[numByte] & 0xF8) | (dateTime.Month >> 1));
            numByte++;
            mess[numByte] = (byte)((dateTime.Month & 0x01) << 7);
            // Year - 2000 fits beside the month bit only for the years 2000 to 2127. Outside that
            // range the cast keeps just the low eight bits, which overlap the month bit.
            mess[numByte] = (byte)((mess[numByte] & 0x80) | (dateTime.Year - 2000));
            numByte++;
            mess[numByte] = (byte)(dateTime.Minute); //время производства устройства
            numByte++;
            mess[numByte] = (byte)(dateTime.Hour); //время производства устройства

            UInt16[] bufUint16 = new UInt16[2];
            // The byte pairs become registers 259 and 260. The reply is not checked, so a failed
            // write goes unreported.
            bufUint16[0] = (UInt16)Utility.Convert.GetWord(mess, 0);
            bufUint16[1] = (UInt16)Utility.Convert.GetWord(mess, 2);
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                       (UInt16)259, 2, bufUint16);
        }

        // Дата производства ПО
        public override DateTime GetDateTimeProductionPO()
        {
            // Reads the single register 263. Its two bytes use the same day, month and year
            // packing as the device production date, with no time part.
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                       (UInt16)263, 1);
            if (mess == null) return new DateTime();

            int numByte = 0;
            int day = mess[numByte] >> 3;
            // Here the stored month counts from 0, so one is added: a stored 2 becomes March. A
            // stored day of 0, or a month field of 12 or more, makes the DateTime constructor
            // throw ArgumentOutOfRangeException.
            int month = (((mess[numByte] << 1) | (mess[numByte + 1] >> 7)) & 0x0F) + 1;
            int year = 2000 + (mess[numByte + 1] & 0x7F);
            return new DateTime(year, month, day);
        }

        // Текущее время устройства
        public override DateTime GetDateTime()
        {
            // Reads eight registers from 264, which is 0x0108, the block SynchTime writes:
            // millisecond, second, minute, hour, day of week, day, month and year, one per
            // register.
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                       (UInt16)(264 + 0), 8);
            if (mess == null) { return new DateTime(); }

            int numByte;
            // The walk starts at the last byte and moves back one register at a time, taking the
            // byte before each odd index as the high byte. Year comes from bytes 14 and 15, month
            // from 12 and 13, and day from 10 and 11.
            numByte = 15;
            int year = mess[numByte - 1] << 8 | mess[numByte];
            numByte -= 2;
            int month = mess[numByte - 1] << 8 | mess[numByte];
            numByte -= 2;
            int day = mess[numByte - 1] << 8 | mess[numByte];
            numByte -= 2;
            // The second decrement skips bytes 8 and 9, the day-of-week register, because DateTime
            // derives the weekday itself.
            numByte -= 2;
            int hour = mess[numByte - 1] << 8 | mess[numByte];
            numByte -= 2;
            int min = mess[numByte - 1] << 8 | mess[numByte];
            numByte -= 2;
            int sec = mess[numByte - 1] << 8 | mess[numByte];
            numByte -= 2;
            int mSecond = mess[numByte - 1] << 8 | mess[numByte];

            // Values the DateTime constructor rejects, such as a month of 0 or milliseconds of
            // 1000 and up, throw ArgumentOutOfRangeException. A reply shorter than 16 bytes throws
            // IndexOutOfRangeException above.
            return new DateTime(year, month, day, hour, min, sec, mSecond);
        }
        #region Set params to device

        /// <summary>
        /// Writes a one-hot word to register 287 and reports whether any reply came back. Example:
        /// numBit 3 writes 0x0008; numBit 16 to 31 shifts the bit past 16 bits, so the cast writes
        /// 0.
        /// </summary>
        public override bool SetTestDiods(int numBit)
        {
            UInt16 adr = 287;
            UInt16[] data = new UInt16[1];
            data[0] = (UInt16)(1 << numBit);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                      adr,
                      data.Length,
                      data) != null;
        }

        /// <summary>
        /// Reads one register at the setting's address, or two for the ids listed below, and
        /// decodes by reply length: two bytes as a word, four as a double word. A failed read or
        /// any other length returns 0, the same as a stored 0.
        /// </summary>
        public override int GetUst(int idUst_)
        {
            IvaIdUst idUst = (IvaIdUst)idUst_;

            int res = 0;
            UInt16 addr = IvaUst.GetAddrSetting(idUst);
            int len = 1;

            // These ids are the 32-bit settings. SetUst repeats the same list, so an id added here
            // must also be added there to keep reads and writes the same width.
            if (idUst == IvaIdUst.IVA_ID_SET_U1n ||
                idUst == IvaIdUst.IVA_ID_SET_U1n ||
                idUst == IvaIdUst.IVA_ID_SET_db_power ||
                idUst == IvaIdUst.IVA_ID_SET_PO_OSCmat_1 ||
                idUst == IvaIdUst.IVA_ID_SET_PO_OSCmat_2 ||
                idUst == IvaIdUst.IVA_ID_SET_PO_DOmat_1 ||
                idUst == IvaIdUst.IVA_ID_SET_PO_DOmat_2 ||
                idUst == IvaIdUst.IVA_ID_SET_PO_DOmatInv_1 ||
                idUst == IvaIdUst.IVA_ID_SET_PO_DOmatInv_2 ||
                idUst == IvaIdUst.IVA_ID_SET_I2max ||
                idUst == IvaIdUst.IVA_ID_SET_DImax ||
                idUst == IvaIdUst.IVA_ID_SET_U2max ||
                idUst == IvaIdUst.IVA_ID_SET_Pmax ||
                idUst == IvaIdUst.IVA_ID_SET_Pmin ||
                idUst == IvaIdUst.IVA_ID_SET_Qmax ||
                idUst == IvaIdUst.IVA_ID_SET_Qmin ||
                idUst == IvaIdUst.IVA_ID_SET_Smax ||
                idUst == IvaIdUst.IVA_ID_SET_Smin ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_I2max ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_DImax ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_U2max ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_Pmax ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_Pmin ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_Qmax ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_Qmin ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_Smax ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_Smin ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_DUmax ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_DI2max ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_D3I0max ||
                idUst == IvaIdUst.IVA_ID_SET_zero_I ||
                idUst == IvaIdUst.IVA_ID_SET_zero_U ||
                idUst == IvaIdUst.IVA_ID_SET_zero_I2 ||
                idUst == IvaIdUst.IVA_ID_SET_zero_3I0 ||
                idUst == IvaIdUst.IVA_ID_SET_DO_cosFi ||
                idUst == IvaIdUst.IVA_ID_SET_DO_cosFi_v ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_cosFi ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_cosFi_v)
            {
                len = 2;
            }

            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   addr,
                   (UInt16)len);
            if (mess == null)
                return 0;
            if (mess.Length == 2)
            {
                res = Utility.Convert.GetWord(mess[0], mess[1]);
            }
            else
            if (mess.Length == 4)
            {
                res = Utility.Convert.GetDWord(mess, 0);
            }

            return res;
        }

        /// <summary>
        /// Reads a single register at the setting's address and returns null, not 0, when the
        /// request fails. A caller can therefore tell an unreadable setting from a stored 0. Only a
        /// two-byte reply is decoded as a word; any other length gives 0.
        /// </summary>
        public override int? GetIsUst(int idUst)
        {
            int res = 0;
            UInt16 addr = IvaUst.GetAddrSetting((IvaIdUst)idUst);
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   addr,
                   (UInt16)1);
            if (mess == null)
                return null;
            if (mess.Length == 2)
            {
                res = Utility.Convert.GetWord(mess[0], mess[1]);
            }
            else
            if (mess.Length == 2)
            {
                res = Utility.Convert.GetDWord(mess, 0);
            }

            return res;
        }

        /// <summary>
        /// Fills a 171-slot array, indexed by IvaIdUst value, with the settings areas from 0x0300
        /// to 0x03D4 in a fixed series of reads. Word-sized lists go through LoadSettings. Four
        /// 32-bit values are read directly into slots 16, 121, 32 and 66, the same slots
        /// SetSettings writes back to those addresses.
        /// </summary>
        public override int[] GetSettings()
        {
            int[] res = new int[171];

            // 0x0300 - 0x030E
            if (!LoadSettings(IvaUst.s_pSETTINGS_0x0300_0x030E, ref res, 1)) return null;

            // 0x030F - 0x0310 Пароль
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)0x030F,
                   2);
            if (mess == null)
                return null;
            // Slot 16 holds the two-register value at 0x030F. GetFastSettings fills the same slot
            // from 0x020F.
            res[16] = Utility.Convert.GetDWord(mess, 0);

            // A failed range read gives null, as a failed direct read does.
            if (!LoadSettings(IvaUst.s_pSETTINGS_0x0311_0x0328, ref res, 1)) return null;
            // Each list is read as one contiguous block from the address of its first id, so an
            // area split into several lists costs one request per list.
            if (!LoadSettings(IvaUst.s_pSETTINGS_0x0311_0x03281, ref res, 1)) return null;
            if (!LoadSettings(IvaUst.s_pSETTINGS_0x0311_0x03282, ref res, 1)) return null;
            if (!LoadSettings(IvaUst.s_pSETTINGS_0x0330_0x0338, ref res, 1)) return null;
            if (!LoadSettings(IvaUst.s_pSETTINGS_0x0330_0x03381, ref res, 1)) return null;
            if (!LoadSettings(IvaUst.s_pSETTINGS_0x033C_0x0344, ref res, 1)) return null;
            if (!LoadSettings(IvaUst.s_pSETTINGS_0x0345_0x034D, ref res, 1)) return null;

            // 0x0355 - 0x0356
            mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)0x0355,
                   2);
            if (mess == null)
                return null;
            // Slot 121 takes the two registers at 0x0355, and SetSettings writes data[121] back to
            // the same address.
            res[121] = Utility.Convert.GetDWord(mess, 0);

            if (!LoadSettings(IvaUst.s_pSETTINGS_0x0357_, ref res, 1)) return null;
            if (!LoadSettings(IvaUst.s_pSETTINGS_0x0360_0x0366, ref res, 1)) return null;
            if (!LoadSettings(IvaUst.s_pSETTINGS_0x0370_0x037F, ref res, 1)) return null;

            // 0x0380 - 0x0381
            mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)0x0380,
                   2);
            if (mess == null)
                return null;
            // The 32-bit values at 0x0380 and 0x0384 land in slots 32 and 66, which are not in
            // register order. These slot numbers must match the ones SetSettings uses for those
            // addresses.
            res[32] = Utility.Convert.GetDWord(mess, 0);

            // 0x0384 - 0x0385
            mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)0x0384,
                   2);
            if (mess == null)
                return null;
            res[66] = Utility.Convert.GetDWord(mess, 0);

            if (!LoadSettings(IvaUst.s_pSETTINGS_0x0390_0x039D, ref res, 1)) return null;
            if (!LoadSettings(IvaUst.s_pSETTINGS_0x03A0_0x03A31, ref res, 1)) return null;
            if (!LoadSettings(IvaUst.s_pSETTINGS_0x03A0_0x03A32, ref res, 1)) return null;
            if (!LoadSettings(IvaUst.s_pSETTINGS_0x03B0_0x03BA, ref res, 1)) return null;
            if (!LoadSettings(IvaUst.s_pSETTINGS_0x03D0_0x03D4, ref res, 1)) return null;

            return res;
        }

        /// <summary>
        /// Reads three areas into a 171-slot array: the 0x0300 block, the 0x0311 block and the
        /// 0x03B0 block. Every other slot stays 0, and any failed read returns null.
        /// </summary>
        public override int[] GetSettingsForService()
        {
            int[] res = new int[171];

            int numByte = 0;

            // все кроме 0x032D и 0x032E
            UInt16 addr = (UInt16)IvaUst.s_pSETTINGS_0x0300_0x030E.Length;
            // The register count is the length of the 0x0300 list, but the words are stored by
            // position, res[i], not by the ids in the list. The result agrees with GetSettings
            // only while that list's ids run 0, 1, 2 and so on in register order.
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)0x0300,
                   addr);
            if (mess == null)
                return null;
            // для правильной работы параметров подстройки
            for (int i = 0; i < mess.Length / 2; i++)
            {
                res[i] = Utility.Convert.GetWord(mess, i * 2);
            }
            numByte += addr;

            // все кроме 0x031F,0x0320 и 0x032D и 0x032E
            addr = (UInt16)IvaUst.s_pSETTINGS_0x0311_0x0328.Length;
            mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (UInt16)(0x0311),
                addr);
            if (mess == null)
                return null;

            for (int i = 0; i < mess.Length / 2; i++)
            {
                // Ids of 171 or more would fall outside the array and are skipped, while their
                // registers still take a position in the reply.
                if ((int)IvaUst.s_pSETTINGS_0x0311_0x0328[i] < 171)
                    res[(int)IvaUst.s_pSETTINGS_0x0311_0x0328[i]] = Utility.Convert.GetWord(mess, i * 2);
            }
            numByte += addr;

            // 0x03B0-0x03BA
            addr = (UInt16)IvaUst.s_pSETTINGS_0x03B0_0x03BA.Length;
            mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (UInt16)(0x03B0),
                addr);
            if (mess == null)
                return null;

            // This loop maps by id like the one above but has no 171 bound, so every id in the
            // 0x03B0 list must be below 171.
            for (int i = 0; i < mess.Length / 2; i++)
            {
                res[(int)IvaUst.s_pSETTINGS_0x03B0_0x03BA[i]] = Utility.Convert.GetWord(mess, i * 2);
            }
            numByte += addr;
            return res;
        }

        /// <summary>
        /// Получить значения параметров подстройки
        /// </summary>
        /// <returns>Возвращает значения параметров подстройки</returns>
        public override int[] GetSettingsNew()
        {
            // Starts from GetSettings' full read and adds the NewPo list as 32-bit values. The
            // result of that extra load is ignored, so if it fails the array is still returned,
            // with those slots as GetSettings left them.
            int[] res = GetSettings();
            if (res == null)
                return null;
            // Вибродатчик
            LoadSettings(IvaUst.s_pSETTINGS_NewPo, ref res, 2);
            return res;
        }

        /// <summary>
        /// Задать все параметры подстройки с доступом на запись для аккаунта по умолчанию и с доступом.
        /// </summary>
        /// <param name="data">Массив значений параметров к записи</param>
        /// <returns>Удачно ли отработали функции записи значений параметров подстройки</returns>
        public override Boolean SetSettingsNew(int[] data, bool isAccessSettings = true)
        {
            // параметры для аккаунта по умолчанию
            bool result = this.SetSettings(data, isAccessSettings, ACCESS_LEVEL.ACL_1_WRITE);
            // параметры вибродатчика
            if (!SetSettingsDwords(IvaUst.s_pSETTINGS_NewPo, data))
                return false;
            // The 32-bit NewPo write is attempted even when SetSettings has failed. A false from
            // that write wins; otherwise SetSettings' result is returned.
            return result;
        }


        /// <summary>
        /// Получить значения параметров подстройки
        /// 
        /// </summary>
        /// <returns>Возвращает значения параметров подстройки</returns>
        public override int[] GetSettingsNew1064()
        {
            int[] res = GetSettings();
            if (res == null)
                return null;
            // Both extra lists are read as 32-bit values. As in GetSettingsNew, a failed read here
            // does not stop the method from returning the array.
            LoadSettings(IvaUst.s_pSETTINGS_NewPoRev1064, ref res, 2);
            LoadSettings(IvaUst.s_pSETTINGS_NewPoRev1064_1, ref res, 2);
            return res;
        }

        /// <summary>
        /// Получить ограниченное количество атрибутов из структуры IvaUst
        /// </summary>
        /// <param name="idUst">Массив кодов необходимых параметров</param>
        /// <returns>Массив запрошенных атрибутов</returns>
        public override int[] GetUstsCons(IvaIdUst[] idUst)
        {
            // Reads two registers per requested id, starting at the first id's address, so the ids
            // must be consecutive 32-bit settings. An empty array throws IndexOutOfRangeException
            // at idUst[0].
            int[] res = new int[idUst.Length];
            UInt16 addr = IvaUst.GetAddrSetting(idUst[0]);
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   addr,
                   (UInt16)(idUst.Length * 2));
            if (mess == null)
                return null;
            // Each four-byte group is decoded with GetDWord and cast to Int16, which keeps only
            // its low 16 bits as a signed value: a double word of 0x0001FFFF becomes -1. A shorter
            // reply leaves the trailing slots at 0.
            for (int i = 0; i < mess.Length / 4; i++)
            {
                res[i] = (Int16)Utility.Convert.GetDWord(mess, i * 4);
            }
            return res;
        }

        /// <summary>
        /// Задать параметры последней ревизии mbedap программы устройства
        /// </summary>
        /// <param name="data">Массив параметров</param>
        /// <returns></returns>
        public override Boolean SetSettingsNew1064(int[] data, bool isAccessSettings = true)
        {
            // SetSettings runs first and its result is kept. The writes that follow run whatever
            // it returned, and the first of them to fail makes the method return false.
            bool result = SetSettings(data, isAccessSettings, ACCESS_LEVEL.ACL_1_WRITE);

            // IVA_ID_SET_SYS_time_2 goes alone through the word-sized private overload, so it is
            // written as one register.
            if (!SetSettings(new IvaIdUst[] { IvaIdUst.IVA_ID_SET_SYS_time_2 }, data))
                return false;

            if (!SetSettingsDwords(IvaUst.s_pSETTINGS_NewPoRev1064, data))
                return false;

            if (!SetSettingsDwords(IvaUst.s_pSETTINGS_NewPoRev1064_1, data))
                return false;

            return result;
        }

        /// <summary>
        /// Задать параметры подстройки
        /// </summary>
        /// <param name="data">Массив значений параметров</param>
        /// <param name="acl">Уровень доступа к работе</param>
        /// <returns>Удачно ли выполнен запрос записи параметров</returns>
        public override Boolean SetSettings(int[] data, Boolean isAccessSettings = true, ACCESS_LEVEL acl = ACCESS_LEVEL.ACL_1_WRITE)
        {
            // Hомер Адреса в памяти для записи сведений об измененных параметрах подстройки
            int numByte = 0;

            //0x0300-0x0314
            if (!isAccessSettings)
            {
                // With isAccessSettings false, the whole 0x0300 list is written from register
                // 0x0300, one word per entry, so entry i maps to register 0x0300 + i.
                ushort nLen = (UInt16)IvaUst.s_pSETTINGS_0x0300_0x030E.Length;
                UInt16[] woe = new UInt16[nLen];
                for (var i = 0; i < woe.Length; i++)
                {
                    woe[i] = (UInt16)data[(int)IvaUst.s_pSETTINGS_0x0300_0x030E[i]];
                }
                
                if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                           (UInt16)(0x0300),
                           nLen,
                           woe) == null)
                    return false;
                numByte += nLen;
            }
            else
            {
                // With access settings on, only the last two entries of the list are written, at
                // 0x0300 + Length - 2. With a 15-entry list that is registers 0x030D and 0x030E.
                ushort nLen = 2;
                int startId = (int)(IvaUst.s_pSETTINGS_0x0300_0x030E.Length - nLen);
                UInt16[] woe = new UInt16[nLen];
                for (var i = 0; i < woe.Length; i++)
                {
                    woe[i] = (UInt16)data[(int)IvaUst.s_pSETTINGS_0x0300_0x030E[startId + i]];

                }
                
                if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                           (UInt16)(0x0300 + startId),
                           nLen,
                           woe) == null)
                    return false;
                numByte += (UInt16)IvaUst.s_pSETTINGS_0x0300_0x030E.Length;
            }

            //0x030F-0x0310
            // Пароль 
            UInt16[] buf = Utility.Convert.GetWords((UInt32)data[16]);
            // data[16] is split into two words for 0x030F and 0x0310. Each area from here on is
            // its own request, and the first failure returns false, leaving every earlier write in
            // place on the device.
            if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                           (UInt16)(0x030F),
                           (Int32)2,
                           buf) == null)
            {
                return false;
            }
            numByte++;

            // -- 0x0311
            if (!SetSettings(IvaUst.s_pSETTINGS_0x0311_0x03281, data))
                return false;
            //jump 0x031f, 0x0320

            // -- 0x0311 - 0x0320
            if (!this.SetSettings(IvaUst.s_pSETTINGS_0x0311_0x03282, data))
                return false;

            // -- 0x0311 - 0x0328 (new_par_po)
            if (!this.SetSettings1(IvaUst.s_pSETTINGS_0x0311_0x0328, data, IvaUst.s_pSETTINGS_0x0311_0x0328.Length - 1))
                return false;

            // -- 0x0330 - 0x0338
            if (!this.SetSettings(IvaUst.s_pSETTINGS_0x0330_0x0338, data))
                return false;

            // The 0x0330 area is split into two lists, each written from the address of its own
            // first id.
            if (!this.SetSettings(IvaUst.s_pSETTINGS_0x0330_0x03381, data))
                return false;
            // -- 0x033C - 0x0344
            if (!this.SetSettings(IvaUst.s_pSETTINGS_0x033C_0x0344, data))
                return false;

            // -- 0x0345 - 0x034D
            if (!this.SetSettings(IvaUst.s_pSETTINGS_0x0345_0x034D, data))
                return false;

            // -- 0x0355 - 0x0356
            buf = Utility.Convert.GetWords((UInt32)data[121]);
            // data[121] goes to 0x0355 and 0x0356 as two words, matching slot 121 in GetSettings.
            if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                           (UInt16)(0x0355),
                           (Int32)2,
                           buf) == null)
            {
                return false;
            }

            if (!this.SetSettings(IvaUst.s_pSETTINGS_0x0357_, data))
                return false;

            // -- 0x0360 - 0x0366
            if (!this.SetSettings(IvaUst.s_pSETTINGS_0x0360_0x0366, data))
                return false;

            // -- 0x0370 - 0x037F
            if (!isAccessSettings)
            {
                if (!this.SetSettings(IvaUst.s_pSETTINGS_0x0370_0x037F, data))
                    return false;
            }
            else
            {
                // With access settings on, the last two entries of the 0x0370 list are left out
                // and the rest is written from 0x0370. This is the opposite of the 0x0300 case,
                // where only the last two entries are written.
                ushort nLen = (UInt16)(IvaUst.s_pSETTINGS_0x0370_0x037F.Length - 2);
                UInt16[] woe = new UInt16[nLen];
                for (var i = 0; i < woe.Length; i++)
                {
                    woe[i] = (UInt16)data[(int)IvaUst.s_pSETTINGS_0x0370_0x037F[i]];
                }

                if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                           (UInt16)(0x0370),
                           nLen,
                           woe) == null)
                    return false;
                numByte += nLen;
            }


            //0x0380-0x0381
            buf = Utility.Convert.GetWords((UInt32)data[32]);
            // Slots 32 and 66 are the 32-bit values at 0x0380 and 0x0384, split by GetWords the
            // same way as data[16].
            if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                          (UInt16)(0x0380),
                          (Int32)2,
                          buf) == null)
                return false;
            numByte++;

            //0x0384-0x0385
            buf = Utility.Convert.GetWords((UInt32)data[66]);
            if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                          (UInt16)(0x0384),
                          (Int32)2,
                          buf) == null)
                return false;
            numByte++;

            // -- 0x0390 - 0x039D
            if (!this.SetSettings(IvaUst.s_pSETTINGS_0x0390_0x039D, data))
                return false;

            // The 0x03B0 block, the one GetSettingsForService reads, is written only when access
            // settings are off.
            if (!isAccessSettings)
            {
                // -- 0x03B0-0x03BA
                if (!this.SetSettings(IvaUst.s_pSETTINGS_0x03B0_0x03BA, data))
                    return false;
            }

            // 0x03D0-0x03D4
            if (!SetSettingsDwords(IvaUst.s_pSETTINGS_0x03D0_0x03D4, data))
                return false;

            // The two 0x03A0 lists are written with the second list first.
            if (!this.SetSettings(IvaUst.s_pSETTINGS_0x03A0_0x03A32, data))
                return false;

            if (!this.SetSettings(IvaUst.s_pSETTINGS_0x03A0_0x03A31, data))
                return false;

            return true;
        }

        /// <summary>
        /// Задать значение одного или нескольких параметров подстройки
        /// </summary>
        /// <param name="idUsts">Массив кодов параметров идущие последовательно</param>
        /// <param name="data">Массив всех параметров</param>
        /// <returns>Удачно ли прошел запрос записи параметров подстройки в устройство</returns>
        private Boolean SetSettings(IvaIdUst[] idUsts, int[] data)
        {
            // Each value is cast to UInt16, which keeps its low 16 bits: 70000 becomes 4464 and -1
            // becomes 0xFFFF. The start address comes from the first id and the rest follow it, so
            // the ids must name consecutive word registers. An empty array throws at idUsts[0].
            int nLen = idUsts.Length;
            UInt16[] buf = new UInt16[nLen];
            for (var i = 0; i < buf.Length; i++)
            {
                buf[i] = (UInt16)data[(int)idUsts[i]];
            }
            UInt16 addr = IvaUst.GetAddrSetting(idUsts[0]);

            if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                           addr,
                           nLen,
                           buf) == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Задать значение одного или нескольких двухбайтных (UInt32) параметров подстройки
        /// </summary>
        /// <param name="idUsts">Массив кодов параметров идущие последовательно</param>
        /// <param name="data">Массив всех параметров</param>
        /// <returns>Удачно ли прошел запрос записи параметров подстройки в устройство</returns>
        private Boolean SetSettingsDwords(IvaIdUst[] idUsts, int[] data)
        {
            // Two registers per id: each value becomes a word pair from GetWords, stored at
            // buf[2i] and buf[2i + 1]. Three ids give a six-register write from the first id's
            // address.
            int nLen = idUsts.Length * 2;
            UInt16[] buf = new UInt16[nLen];
            for (var i = 0; i < idUsts.Length; i++)
            {
                UInt16[] res = Utility.Convert.GetWords((UInt32)data[(int)idUsts[i]]);
                buf[i*2] = res[0];
                buf[i*2 + 1] = res[1];
            }
            UInt16 addr = IvaUst.GetAddrSetting(idUsts[0]);

            if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                           addr,
                           nLen,
                           buf) == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Задать значение одного или нескольких параметров подстройки идущие последовательно
        /// </summary>
        /// <param name="idUsts">Массив кодов параметров идущие последовательно</param>
        /// <param name="data">Массив всех параметров</param>
        /// <param name="count">Количество отрезаемых от idUst элементов</param>
        /// <returns>Удачно ли прошел запрос записи параметров подстройки в устройство</returns>
        private Boolean SetSettings1(IvaIdUst[] idUsts, int[] data, int count)
        {
            // Only the first count ids are written, so a caller can leave off the tail of a list.
            // A count larger than the list throws IndexOutOfRangeException.
            int nLen = count;
            UInt16[] buf = new UInt16[nLen];
            for (var i = 0; i < buf.Length; i++)
            {
                buf[i] = (UInt16)data[(int)idUsts[i]];
            }
            UInt16 addr = IvaUst.GetAddrSetting(idUsts[0]);

            if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                           addr,
                           nLen,
                           buf) == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Загрузить значения параметров 
        /// </summary>
        /// <param name="idUsts">Массив кодов считаемых параметров</param>
        /// <param name="res">Массив параметров куда будет записано новое значения параметров</param>
        /// <param name="lenWord">Размер одного параметра</param>
        /// <returns>Удачно ли отработал запрос</returns>
        private Boolean LoadSettings(IvaIdUst[] idUsts, ref int[] res, int lenWord = 1)
        {
            // Reads count * lenWord registers from the first id's address and stores each value in
            // res at its id's index. The array is changed in place; the return value only reports
            // whether a reply came back.
            int count = idUsts.Length;
            UInt16 addr = IvaUst.GetAddrSetting(idUsts[0]);
            // A list that starts with IVA_ID_SET_btname0 is read as 32-bit values, whatever
            // lenWord the caller passed.
            if (idUsts[0] == IvaIdUst.IVA_ID_SET_btname0)
                lenWord = 2;
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   addr,
                   (UInt16)(count * lenWord));
            if (mess == null)
                return false;

            // The loop count comes from the reply length, so a short reply fills fewer slots.
            // Example: five ids with lenWord 2 ask for 10 registers, and a 20-byte reply gives 5
            // passes reading double words at offsets 0, 4, 8, 12 and 16.
            for (var i = 0; i < mess.Length / 2 / lenWord; i++)
            {
                // Entries equal to IVA_ID_SET_dummy keep their position in the read but are not
                // stored.
                if (idUsts[i] != IvaIdUst.IVA_ID_SET_dummy)
                    res[(int)idUsts[i]] = lenWord == 1 ? Utility.Convert.GetWord(mess, i * 2 * lenWord) : Utility.Convert.GetDWord(mess, i * 2 * lenWord);
            }
            return true;
        }


        /// <summary>
        /// Считать быстрые параметры подстройки.
        /// </summary>
        /// <returns>Возвращает быстрые значения параметров подстройки</returns>
        public override int[] GetFastSettings()
        {
            // Reads only two areas, the 32-bit value at 0x020F into slot 16 and the 0x0311 block,
            // and leaves the other slots at 0. Either failed read returns null.
            int[] res = new int[171];

            int numByte = 0;

            // для идентификации устройства
            // 0x020F - 0x0210
            UInt16 addr = (UInt16)2;
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)0x020F,
                   addr);
            if (mess == null)
                return null;
            res[16] = Utility.Convert.GetDWord(mess, 0);

            // все кроме 0x031F,0x0320 и 0x032D и 0x032E
            addr = (UInt16)IvaUst.s_pSETTINGS_0x0311_0x0328.Length;
            mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (UInt16)(0x0311),
                addr);
            if (mess == null)
                return null;

            for (int i = 0; i < mess.Length / 2; i++)
            {
                if ((int)IvaUst.s_pSETTINGS_0x0311_0x0328[i] < 171)
                    res[(int)IvaUst.s_pSETTINGS_0x0311_0x0328[i]] = Utility.Convert.GetWord(mess, i * 2);
            }
            numByte += addr;

            return res;
        }

        /// <summary>
        /// Makes the same two reads as the other overload, but sends them through SendRequestToPort
        /// to the given port and Modbus address, with null, 500 and 3 as that call's last
        /// arguments.
        /// </summary>
        public override int[] GetFastSettings(ref IrisTransport.ITransport serialPort, uint addrMb)
        {
            int[] res = new int[171];

            int numByte = 0;

            // для идентификации устройства
            // 0x020F - 0x0210
            UInt16 addr = (UInt16)2;

            byte[] mess = modbusTransport.SendRequestToPort(ref serialPort, addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)0x020F,
                   addr, null, 500, 3);

            if (mess == null)
                return null;
            res[16] = Utility.Convert.GetDWord(mess, 0);

            // все кроме 0x031F,0x0320 и 0x032D и 0x032E
            addr = (UInt16)IvaUst.s_pSETTINGS_0x0311_0x0328.Length;
            mess = modbusTransport.SendRequestToPort(ref serialPort, addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS,
                (UInt16)(0x0311),
                addr, null, 500, 3);
            if (mess == null)
                return null;

            for (int i = 0; i < mess.Length / 2; i++)
            {
                if ((int)IvaUst.s_pSETTINGS_0x0311_0x0328[i] < 171)
                    res[(int)IvaUst.s_pSETTINGS_0x0311_0x0328[i]] = Utility.Convert.GetWord(mess, i * 2);
            }
            numByte += addr;

            return res;
        }

        /// <summary>
        /// Writes one setting, as one register or two according to the same id list as GetUst, from
        /// the words that GetDWord makes of val.
        /// </summary>
        public override Boolean SetUst(int idUstt, int val)
        {
            IvaIdUst idUst = (IvaIdUst)idUstt;

            UInt16[] mess = Utility.Convert.GetDWord(val);
            UInt16 addr = IvaUst.GetAddrSetting(idUst);
            int len = 1;

            if (idUst == IvaIdUst.IVA_ID_SET_U1n ||
                idUst == IvaIdUst.IVA_ID_SET_U1n ||
                idUst == IvaIdUst.IVA_ID_SET_db_power ||
                idUst == IvaIdUst.IVA_ID_SET_PO_OSCmat_1 ||
                idUst == IvaIdUst.IVA_ID_SET_PO_OSCmat_2 ||
                idUst == IvaIdUst.IVA_ID_SET_PO_DOmat_1 ||
                idUst == IvaIdUst.IVA_ID_SET_PO_DOmat_2 ||
                idUst == IvaIdUst.IVA_ID_SET_PO_DOmatInv_1 ||
                idUst == IvaIdUst.IVA_ID_SET_PO_DOmatInv_2 ||
                idUst == IvaIdUst.IVA_ID_SET_I2max ||
                idUst == IvaIdUst.IVA_ID_SET_DImax ||
                idUst == IvaIdUst.IVA_ID_SET_U2max ||
                idUst == IvaIdUst.IVA_ID_SET_Pmax ||
                idUst == IvaIdUst.IVA_ID_SET_Pmin ||
                idUst == IvaIdUst.IVA_ID_SET_Qmax ||
                idUst == IvaIdUst.IVA_ID_SET_Qmin ||
                idUst == IvaIdUst.IVA_ID_SET_Smax ||
                idUst == IvaIdUst.IVA_ID_SET_Smin ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_I2max ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_DImax ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_U2max ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_Pmax ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_Pmin ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_Qmax ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_Qmin ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_Smax ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_Smin ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_DUmax ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_DI2max ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_D3I0max ||
                idUst == IvaIdUst.IVA_ID_SET_zero_I ||
                idUst == IvaIdUst.IVA_ID_SET_zero_U ||
                idUst == IvaIdUst.IVA_ID_SET_zero_I2 ||
                idUst == IvaIdUst.IVA_ID_SET_zero_3I0 ||
                idUst == IvaIdUst.IVA_ID_SET_DO_cosFi ||
                idUst == IvaIdUst.IVA_ID_SET_DO_cosFi_v ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_cosFi ||
                idUst == IvaIdUst.IVA_ID_SET_OSC_cosFi_v)
            {
                len = 2;
            }

            byte[] result = modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                   addr, (UInt16)len, mess);
            // False covers both a missing reply and the 0xFF, 0xFF, 0x80 marker, so a caller
            // cannot tell the two apart.
            if (result != null && result.Length >= 3 && result[0] == 0xFF && result[1] == 0xFF && result[2] == 0x80)  // если вернула "плохая уставка"
                return false;

            return result != null;
        }

        /// <summary>
        /// Encodes the name, copies at most 12 bytes into a zero-filled buffer and writes them as
        /// six registers from 0x3D0. A shorter name is padded with zeros, and a longer one is cut
        /// at 12 bytes.
        /// </summary>
        public override Boolean SetBluetothName(String val)
        {
            Byte[] res = new Byte[12];

            // Encoding.Default is the system ANSI code page on .NET Framework and UTF-8 on .NET
            // Core and later. The same name can therefore give different bytes depending on the
            // runtime, and the cut at 12 bytes can split a multibyte character.
            byte[] nameBytes = Encoding.Default.GetBytes(val);
            Array.Copy(nameBytes, res, Math.Min(res.Length, nameBytes.Length));

            UInt16[] woe = new UInt16[6];
            // Each pair goes to GetWord with the second byte first, the reverse of the reads in
            // this class. For "AB", the word is built from 'B' then 'A'.
            woe[0] = Utility.Convert.GetWord(res[1], res[0]);
            woe[1] = Utility.Convert.GetWord(res[3], res[2]);
            woe[2] = Utility.Convert.GetWord(res[5], res[4]);
            woe[3] = Utility.Convert.GetWord(res[7], res[6]);
            woe[4] = Utility.Convert.GetWord(res[9], res[8]);
            woe[5] = Utility.Convert.GetWord(res[11], res[10]);

            UInt16 addr = 0x3D0;

            byte[] result = modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                   addr, (UInt16)woe.Length, woe);
            // Same marker check and same false-on-no-reply result as SetUst.
            if (result != null && result.Length >= 3 && result[0] == 0xFF && result[1] == 0xFF && result[2] == 0x80)  // если вернула "плохая уставка"
                return false;

            return result != null;
        }

        /// <summary>
        /// Writes one fixed value to register 0x012A. When isSpec is set it goes through
        /// SendRequestAddr249 with 1000 and 3 as extra arguments, otherwise through the normal
        /// request. The reply is ignored and true is returned in both cases.
        /// </summary>
        public override bool SetAccessAll(Boolean isSpec = false)
        {
            UInt16[] buf = { 33015 };

            if (isSpec)
            {
                modbusTransport.SendRequestAddr249(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                      (UInt16)0x012A,
                      (Int32)buf.Length,
                      buf, 1000, 3);
            }
            else
            {
                modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                      (UInt16)0x012A,
                      (Int32)buf.Length,
                      buf);
            }

            return true;
        }

        /// <summary>
        /// Проверить наличие доступа к параметрам подстройки
        /// </summary>
        /// <returns>Код доступа или null</returns>
        public override Byte? GetAccess()
        {
            // Reads register 0x129 and returns the second byte of its reply. The first byte is
            // dropped, and null means the read failed.
            Byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (UInt16)0x129,
                1);

            if (mess == null)
                return null;

            return mess[1];
        }
        #endregion



        #region Обновление ПО

        /// <summary>
        /// Writes command value 21 to register 0x0001 through SendRequestAddr249 and returns true
        /// without looking at the reply. GetResUpdateStm32 reads register 16384 by the same path.
        /// </summary>
        public override bool UpdatePOStm()
        {
            UInt16[] buf = { 21 };

            modbusTransport.SendRequestAddr249(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                  (UInt16)0x0001,
                  (Int32)buf.Length,
                  buf, 1000, 3);
            return true;
        }

        /// <summary>
        /// Same path as UpdatePOStm with value 5, the value RestartDevice writes through the normal
        /// request. GetResUpdateEsp32 reads register 544 by this path.
        /// </summary>
        public override bool UpdatePOEsp()
        {
            UInt16[] buf = { 5 };
            modbusTransport.SendRequestAddr249(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                  (UInt16)0x0001,
                  (Int32)buf.Length,
                  buf, 1000, 3);
            return true;
        }

        #endregion
        /// <summary>
        /// Writes nine registers from 0x0108 in the order GetDateTime and ReadTime read them back:
        /// millisecond, second, minute, hour, day of week, day, month, year and UTC offset in
        /// minutes. The reply is ignored and true is returned.
        /// </summary>
        public override bool SynchTime(DateTime dateTime, TimeZoneInfo timeZone)
        {
            UInt16 addr = (UInt16)(0x0108);
            UInt16[] data = new UInt16[9];
            int numByte = 0;

            data[numByte++] = (UInt16)(dateTime.Millisecond);
            data[numByte++] = (UInt16)(dateTime.Second);
            data[numByte++] = (UInt16)(dateTime.Minute);
            data[numByte++] = (UInt16)(dateTime.Hour);
            // DayOfWeek counts Sunday as 0, so the device gets Sunday as 1 through Saturday as 7.
            data[numByte++] = (UInt16)((int)dateTime.DayOfWeek + 1);
            data[numByte++] = (UInt16)(dateTime.Day);
            data[numByte++] = (UInt16)(dateTime.Month);
            data[numByte++] = (UInt16)(dateTime.Year);             //DD.MM.YYYY
            // BaseUtcOffset leaves out daylight saving, so the standard offset of the zone is sent
            // all year.
            data[numByte++] = (UInt16)(timeZone.BaseUtcOffset.TotalMinutes); //GMT offset in minutes

            modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                   addr,
                   (UInt16)data.Length,
                   data);

            return true;
        }

        /// <summary>
        /// Returns the undecoded reply for the nine-register block that SynchTime writes.
        /// GetDateTime decodes the first eight of those registers.
        /// </summary>
        public override byte[] ReadTime()
        {
            return modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,(UInt16)0x0108, 9);
        }

        #region Путь к регистратору

        /// <summary>
        /// Reads two registers at 0x0390 and turns 17 of their bits into flags, skipping bit
        /// indexes 3, 4, 9, 10 and 11. Null means the read failed.
        /// </summary>
        public override bool[] GetSignalssSelfDiagnostic()
        {
            UInt16 addr = (UInt16)(0x0390);
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   addr,
                   2);

            if (mess == null)
                return null;

            bool[] defects = new bool[COUNT_SIGN_DIAG];

            int nSignal = 0;

            for (int index = 0; nSignal < COUNT_SIGN_DIAG; index++)
            {
                int iByte = index / 8;

                // Bytes are swapped within each register, so indexes 0 to 7 read byte 1, 8 to 15
                // read byte 0 and 16 to 23 read byte 3. For example, index 8 is byte 0 bit 0 and
                // becomes signal 6, after indexes 0, 1, 2, 5, 6 and 7.
                if (iByte % 2 == 1) iByte--;
                else iByte++;

                int iBit = index % 8;

                // The skip comes before nSignal moves, so a skipped bit leaves no gap in the
                // result.
                if (index == 3 || index == 4 || index == 9 || index == 10 || index == 11)
                    continue;

                defects[nSignal] = (mess[iByte] & (1 << iBit)) > 0;

                nSignal++;
            }

            return defects;
        }
        #endregion

        #region Работа с DI,DO
        // Получить состояние DI
        public override bool[] GetDI()
        {
            bool[] res = new bool[COUNT_DI];

            int addr = 304;

            // Ceiling(COUNT_DI / 16.0) registers are asked for, one per 16 inputs, so 1 to 16
            // inputs need one register.
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(Math.Ceiling(((double)COUNT_DI) / 16)));

            if (mess == null)
                return null;

            // The register at 304 becomes one word, and bit i gives input i. With one input, only
            // bit 0 is read.
            int words = Utility.Convert.GetWord(mess, 0);

            for (int i = 0; i < COUNT_DI; i++)
            {
                res[i] = (words & (1 << i)) != 0;
            }

            return res;
        }

        // Получить состояние DO
        public override bool[] GetDO()
        {
            bool[] res = new bool[COUNT_DO];

            int addr = 305;

            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(Math.Ceiling(((double)COUNT_DO) / 16)));

            if (mess == null)
                return null;

            // GetByteModbus reorders the reply bytes, then bit i is taken from byte i / 8. GetDI
            // instead tests bits of a whole word.
            mess = Utility.Convert.GetByteModbus(mess);
            for (int i = 0; i < COUNT_DO; i++)
            {
                int nByte = i / 8;
                res[i] = (mess[nByte] & (1 << i % 8)) > 0;
            }

            return res;
        }

        // Задать состояние DO
        public override void SetDo(int numDo, bool val)
        {
            // Writes a single register at 305: the numDo bit set when val is true, or 0 when
            // false. A false therefore writes 0 to every bit of that register, not only to
            // numDo's. Example: numDo 3 with true writes 0x0008.
            int addr = 305;
            // numDo / 16 is already an integer division, so Floor does not change it. For numDo 0
            // to 15, lenF is 0 and the buffer holds one word.
            double lenF = Math.Floor((double)(numDo / 16));
            UInt16[] buf = new UInt16[(UInt32)(lenF == 0 ? 1 : lenF)];
            for (int i = 0; i < buf.Length; i++)
            {
                buf[i] = 0;
            }
            if (val)
                buf[numDo / 16] = (UInt16)(1 << (numDo % 16));
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                   (UInt16)addr,
                   buf.Length,
                   buf);
        }

        // Задать состояние DO
        public override void SetDoExt(int numDo, bool val)
        {
            // The same one-word write, to register 306.
            int addr = 306;
            double lenF = Math.Floor((double)(numDo / 16));
            UInt16[] buf = new UInt16[(UInt32)(lenF == 0 ? 1 : lenF)];
            for (int i = 0; i < buf.Length; i++)
            {
                buf[i] = 0;
            }
            if (val)
                buf[numDo / 16] = (UInt16)(1 << (numDo % 16));
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                   (UInt16)addr,
                   buf.Length,
                   buf);

            // After a false write to 306, the same bit is set in register 305 through SetDo, so a
            // clear here is followed by a second write.
            if (val == false)
                SetDo(numDo, true);
        }
        #endregion

        #region Сигналы
        // Получить запрос записи осциллограммы
        public override bool GetProcessPuskOscill()
        {
            // Reads register 512 and tests its second byte. A failed read returns false, the same
            // as a zero byte.
            int addr = 512;
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   1);
            if (mess == null)
                return false;

            return mess[1] != 0;
        }

        public override Int32 GetResUpdateEsp32()
        {
            // Reads register 544 through SendRequestAddr249 and returns the second byte of the
            // reply. -1 marks a failed read and cannot equal any byte value.
            int addr = 544;
            byte[] mess = modbusTransport.SendRequestAddr249(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   1, null, 1000, 3);

            if (mess == null)
                return -1;

            return mess[1];
        }

        public override Byte GetResUpdateStm32()
        {
            // Same read at register 16384, but a failure returns 0, which a caller cannot tell
            // apart from a reply byte of 0.
            int addr = 16384;
            byte[] mess = modbusTransport.SendRequestAddr249(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   1, null, 1000, 3);

            if (mess == null)
                return 0;

            return mess[1];
        }
        // Получить сигналы прореживания
        public override bool[] GetPO()
        {
            // Reads registers 320 and 322 separately, joins their bytes in that order, reorders
            // them with GetByteModbus and takes 19 flags, bit i from byte i / 8; flag 10 is byte 1
            // bit 2. A failure of either read returns null.
            bool[] res = new bool[19];

            int addr_word = 320;
            int addr_fault = 322;

            byte[] mess_word = modbusTransport.SendRequest(
                MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr_word, 1);

            // The two reads are separate requests, so the two registers are not sampled in one
            // reply.
            byte[] mess_fault = modbusTransport.SendRequest(
                MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr_fault, 1);

            if (mess_word == null || mess_fault == null)
                return null;

            byte[] mess = ((IEnumerable<byte>)mess_word).Concat(mess_fault).ToArray();

            mess = Utility.Convert.GetByteModbus(mess);
            for (int i = 0; i < 19; i++)
            {
                int nByte = (i / 8);

                res[i] = (mess[nByte] & (1 << i % 8)) > 0;
            }
            return res;
        }

        /// <summary>
        /// Same decoding as GetPO from registers 321 and 323, which sit between GetPO's pair: the
        /// word registers are 320 and 321, and the fault registers are 322 and 323.
        /// </summary>
        public override bool[] GetPOOsc()
        {
            bool[] res = new bool[19];

            int addr_word = 321;
            int addr_fault = 323;

            byte[] mess_word = modbusTransport.SendRequest(
                MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr_word, 1);

            byte[] mess_fault = modbusTransport.SendRequest(
                MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr_fault, 1);

            if (mess_word == null || mess_fault == null)
                return null;

            byte[] mess = ((IEnumerable<byte>)mess_word).Concat(mess_fault).ToArray();

            mess = Utility.Convert.GetByteModbus(mess);
            for (int i = 0; i < 19; i++)
            {
                int nByte = (i / 8);

                res[i] = (mess[nByte] & (1 << i % 8)) > 0;
            }
            return res;
        }

        public override bool[] GetFlagOscPO()
        {
            bool[] res = new bool[19];

            int addr = 896;

            // Ceiling(19 / 16.0) is 2, so two registers from 896 are read, and the 19 flags are
            // decoded as in GetPO.
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(Math.Ceiling((19 * 1.0) / 16)));

            mess = Utility.Convert.GetByteModbus(mess);

            if (mess == null)
                return null;

            for (int i = 0; i < 19; i++)
            {
                int nByte = (i / 8);

                res[i] = (mess[nByte] & (1 << i % 8)) > 0;
            }
            return res;
        }

        /// <summary>
        /// Returns the same two registers as GetFlagOscPO, undecoded and without GetByteModbus.
        /// SetOscPoFlags passes this form to GetDWord.
        /// </summary>
        public override byte[] GetMaskFlagOscPO()
        {
            int addr = 896;

            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(Math.Ceiling((19 * 1.0) / 16)));

            if (mess == null)
                return null;

            return mess;
        }

        /// <summary>
        /// Same read and decoding as GetFlagOscPO, from register 900.
        /// </summary>
        public override bool[] GetFlagPO()
        {
            bool[] res = new bool[19];

            int addr = 900;

            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(Math.Ceiling((19 * 1.0) / 16)));

            mess = Utility.Convert.GetByteModbus(mess);

            if (mess == null)
                return null;

            for (int i = 0; i < 19; i++)
            {
                int nByte = (i / 8);

                res[i] = (mess[nByte] & (1 << i % 8)) > 0;
            }
            return res;
        }

        /// <summary>
        /// Raw two-register read at 900, the input SetPoFlags uses to build its mask.
        /// </summary>
        public override byte[] GetMaskFlagPO()
        {
            int addr = 900;

            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(Math.Ceiling((19 * 1.0) / 16)));

            if (mess == null)
                return null;

            return mess;
        }

        /// <summary>
        /// Writes a one-hot word to the register that holds the flag (900, or 901 for numDo 16 and
        /// up), which clears every other flag in that word.
        /// </summary>
        public override void SetPoFlag(int numDo, bool val)
        {
            int addr = 900;
            // lenF picks the register, 0 for numDo 0 to 15 and 1 for 16 to 18, and numDo % 16
            // picks the bit in it. For example, numDo 17 with true writes 0x0002 to 901.
            double lenF = Math.Floor((double)(numDo / 16));
            UInt16[] buf = new UInt16[1];
            for (int i = 0; i < buf.Length; i++)
            {
                buf[i] = 0;
            }
            if (val)
                buf[0] = (UInt16)(1 << (numDo % 16));
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                   (UInt16)(addr + lenF),
                   buf.Length,
                   buf);
        }

        /// <summary>
        /// Read-modify-write of the flag registers at 900. The current two registers are read raw,
        /// and each position i from 0 to 18 with maskEdit[i] set is cleared or set from maskVal[i].
        /// Both registers are then written back in one request. Both arrays need at least 19
        /// entries, and a failed read returns without writing.
        /// </summary>
        public override void SetPoFlags(bool[] maskEdit, bool[] maskVal)
        {
            int addr = 900;
            
            var maskByte = GetMaskFlagPO();
            if (maskByte == null)
                return;
            // Bits 19 to 31 of the read value pass through unchanged. A change the device makes
            // between this read and the write is replaced by the written value.
            int mask = Utility.Convert.GetDWord(maskByte, 0);

            for (int i = 0; i < 19; ++i)
            {
                if (maskEdit[i] == false)
                    continue;

                // Example: a read value of 0x5 with maskEdit[1] and maskVal[1] true becomes 0x7;
                // with maskEdit[0] true and maskVal[0] false it becomes 0x4.
                if (maskVal[i] == false)
                    mask &= ~(1 << i);
                else
                    mask |= (int)(1 << i);
            }

            UInt16[] woes = Utility.Convert.GetWords((UInt32)mask);

            modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                   (UInt16)(addr),
                   (Int32)woes.Length,
                   woes);
        }

        /// <summary>
        /// Same one-hot write as SetPoFlag from register 896.
        /// </summary>
        public override void SetOscPoFlag(int numDo, bool val)
        {
            int addr = 896;
            // numDo 16 to 18 move this write to register 897.
            double lenF = Math.Floor((double)(numDo / 16));
            UInt16[] buf = new UInt16[1];
            for (int i = 0; i < buf.Length; i++)
            {
                buf[i] = 0;
            }
            if (val)
                buf[0] = (UInt16)(1 << (numDo % 16));
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                   (UInt16)(addr + lenF),
                   buf.Length,
                   buf);
        }

        /// <summary>
        /// Same read-modify-write as SetPoFlags, on the flag registers at 896.
        /// </summary>
        public override void SetOscPoFlags(bool[] maskEdit, bool[] maskVal)
        {
            int addr = 896;

            var maskByte = GetMaskFlagOscPO();
            if (maskByte == null)
                return;
            int mask = Utility.Convert.GetDWord(maskByte, 0);

            for (int i = 0; i < 19; ++i)
            {
                if (maskEdit[i] == false)
                    continue;

                if (maskVal[i] == false)
                    mask &= ~(1 << i);
                else
                    mask |= (int)(1 << i);
            }

            UInt16[] woes = Utility.Convert.GetWords((UInt32)mask);

            modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                   (UInt16)(addr),
                   (Int32)woes.Length,
                   woes);
        }
        #endregion

        #region Максиметры
        // Получить Максиметр
        public override Maximetr GetMaximetr(int numMaxim)
        {
            // step is bytes per maximeter and step / 2 the register count, so entry n starts at
            // ADDR_MAXIM + 8n. Entry 2 starts at 0x178.
            int step = 16;
            int start = ADDR_MAXIM;

            int addr = (int)(start + numMaxim * (step / 2));

            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(step / 2));

            if (mess == null)
                return null;

            // Maximetr parses the 16 reply bytes from offset 0. Null means the read failed.
            return new Maximetr(mess, 0);
        }

        public override System.Collections.Generic.List<Maximetr> GetMaximetrs()
        {
            System.Collections.Generic.List<Maximetr> maximetrs = new System.Collections.Generic.List<Maximetr>();
            int step = 16;
            int start = ADDR_MAXIM;
            // 112 registers are 224 bytes, 14 entries of 16 bytes read in one request. The loop
            // takes entry i from byte offset i * 16.
            int count = (int)(112);

            int addr = (int)(start);

            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(count));

            if (mess == null)
                return null;

            for (UInt32 i = 0; i < 14; ++i)
            {
                Maximetr tmp = new Maximetr(mess, (int)(i * step));
                maximetrs.Add(tmp);
            }
            return maximetrs;
        }
        #endregion

        #region Получить данные

        // Вывести значение определённого аналогового сигнала
        public override float GetAOSAdc(int numAos)
        {
            // Each channel's float takes two registers from 512, so channel n starts at 512 + 2n;
            // channel 3 reads 518 and 519.
            int start = 512;

            int addr = start + numAos * 4 / 2;

            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(2));

            if (mess == null)
                return 0;

            // Swapping the bytes inside each register and reading with BitConverter.ToSingle on a
            // little-endian host puts the second register in the high half of the float, so the
            // reply is taken as low word first. The result depends on host byte order. A failed
            // read returns 0, the same as a reading of 0.
            for (int i = 0; i < 2; ++i)
            {
                int buf = i * 2;
                byte tmp = mess[buf];
                mess[buf] = mess[buf + 1];
                mess[buf + 1] = tmp;
            }

            return BitConverter.ToSingle(mess, 0);
        }

        // Вывести значение определённого аналогового сигнала
        public override float[] GetAOSAdc()
        {
            // One request per channel, six in all. A failed channel shows as 0 instead of failing
            // the whole array.
            float[] res = new float[COUNT_ADC];

            for (int i = 0; i < COUNT_ADC; ++i)
            {
                res[i] = GetAOSAdc(i);
            }

            return res;
        }

        // Получить значение вторичного параметра
        public override float GetAOSSecondary(int numAos, int baseAddr)
        {
            // Float n is at baseAddr + 2n and is decoded with GetFloat, not with GetAOSAdc's byte
            // swap. A failed read gives 0.
            int addr = baseAddr + numAos * 4 / 2;

            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(2));

            if (mess == null)
                return 0;

            return Utility.Convert.GetFloat(mess, 0);
        }

        // Вывести все вторичные параметры
        public override float[] GetAOSSecondary()
        {
            // 116 registers from 1792 hold 58 floats of four bytes each, read in one request. The
            // whole result is null if that request fails.
            int addr = 1792;
            float[] res = new float[58];
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(116));

            if (mess == null)
                return null;

            for (int i = 0; i < 58; ++i)
            {
                res[i] = Utility.Convert.GetFloat(mess, i * 4);
            }
            return res;
        }

        // Получить напряжения и токи до и после коичества колебаний
        public override float[] GetAOSPowerSecondary()
        {
            // 1862 is 1792 + 70, so these three values are floats 35 to 37 of the secondary block,
            // read here in three separate requests.
            int addr = 1862;

            float[] powers = new float[3];

            for (int i = 0; i < 3; ++i)
            {
                powers[i] = GetAOSSecondary(i, addr);
            }

            return powers;
        }

        // Получить значение первичного параметра
        public override float GetAOSPrimary(int numAos, int baseAddr)
        {
            int addr = baseAddr + numAos * 4 / 2;

            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(2));

            if (mess == null)
                return 0;

            return Utility.Convert.GetFloat(mess, 0);
        }

        // Вывести все первичные параметры
        public override float[] GetAOSPrimary()
        {
            // Same layout as the secondary block: 58 floats from 1664 in one request.
            int addr = 1664;
            float[] res = new float[58];
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(116));

            if (mess == null)
                return null;

            for (int i = 0; i < 58; ++i)
            {
                res[i] = Utility.Convert.GetFloat(mess, i * 4);
            }
            return res;
        }

        // Получить значения счётчиков первичных параметров
        public override ulong[] GetCounterPrimary()
        {
            // 24 registers from 0x800 are 48 bytes, six 8-byte counters decoded by GetDDWord at
            // offsets 0, 8 and so on up to 40.
            int addr = 0x800;
            ulong[] res = new ulong[6];
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(24));

            if (mess == null)
                return null;

            for (int i = 0; i < 6; ++i)
            {
                res[i] = (ulong)Utility.Convert.GetDDWord(mess, i * 8);
            }

            return res;
        }

        // Получить напряжения и токи до и после коичества колебаний
        public override float[] GetAOSPowerPrimary()
        {
            // 1734 is 1664 + 70, so these are floats 35 to 38 of the primary block, one request
            // each.
            int addr = 1734;

            float[] powers = new float[4];

            for (int i = 0; i < 4; ++i)
            {
                powers[i] = GetAOSPrimary(i, addr);
            }

            return powers;
        }
        // Получить текущуюю частоту
        public override float GetAOSFreqPrimary()
        {
            // 1676 is 1664 + 12, so this is float 6 of the primary block.
            int addr = 1676;

            return GetAOSPrimary(0, addr);
        }

        // Получить состояние BOS
        public override bool[] GetBOS()
        {
            bool[] res = new bool[COUNT_BOS];

            // One register at 308 covers the 11 outputs. Bits 0 to 7 come from the first reply
            // byte and 8 to 10 from the second, so output 9 is bit 1 of byte 1.
            int addr = 308;

            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(Math.Ceiling(((double)COUNT_BOS) / 16)));
            if (mess == null)
                return null;

            // Bits are taken from raw bytes without reordering.
            for (int i = 0; i < COUNT_BOS; ++i)
            {
                int nByte = i / 8;
                res[i] = (mess[nByte] & (1 << i % 8)) > 0;
            }

            return res;
        }

        // Получить состояние диодов отображения состояния
        public override bool[] GetDiods()
        {
            bool[] res = new bool[COUNT_DIODS];

            // One register at 309. The six flags are bits 0 to 5 of the first reply byte.
            int addr = 309;

            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(Math.Ceiling(((double)COUNT_DIODS) / 16)));
            if (mess == null)
                return null;

            for (int i = 0; i < COUNT_DIODS; ++i)
            {
                int nByte = i / 8;
                res[i] = (mess[nByte] & (1 << i % 8)) > 0;
            }

            return res;
        }

        // Получить состояние BIS
        public override bool[] GetBIS()
        {
            bool[] res = new bool[COUNT_BIS];

            // Ceiling(24 / 16.0) is 2, so two registers from 311 are read. The 24 flags are the
            // bits of the first three reply bytes, eight per byte.
            int addr = 311;

            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(Math.Ceiling(((double)COUNT_BIS) / 16)));
            if (mess == null)
                return null;

            for (int i = 0; i < COUNT_BIS; ++i)
            {
                int nByte = i / 8;
                res[i] = (mess[nByte] & (1 << i % 8)) > 0;
            }

            return res;
        }
        #endregion

        #region AosDatas and Settings
        public override AdcChanelsData[] GetAdcChanelsData()
        {
            AdcChanelsData[] res = new AdcChanelsData[COUNT_ADC];
            // One request per channel. The new object is replaced by GetAdcChanelData's result, so
            // a failed channel leaves a null entry.
            for (int i = 0; i < COUNT_ADC; ++i)
            {
                res[i] = new AdcChanelsData();
                res[i] = GetAdcChanelData(i);
            }
            return res;
        }

        /// <summary>
        /// Each channel block is LengthOneData registers from StartAddrAosData; only the first 20
        /// bytes are decoded, and a failed read gives null.
        /// </summary>
        public override AdcChanelsData GetAdcChanelData(int numAos)
        {
            AdcChanelsData res = new AdcChanelsData();
            int step = LengthOneData;
            int start = StartAddrAosData;
            // Example: channel 2 starts at 0x1100 + 2 * 96 = 0x11C0.
            int addr = start + numAos * step;

            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   step);
            if (mess == null)
                return null;

            res.constVal = Utility.Convert.GetFloat(mess, 0);
            Garmonica gar = new Garmonica();
            // Bytes 4 and 8 are the first harmonic's value and angle. GetAdcChanelNumGarmonic with
            // numGarmonic 1 reads the same value at register offset 2.
            gar.curVal = Utility.Convert.GetFloat(mess, 4);
            gar.ugol = Utility.Convert.GetFloat(mess, 8);
            res.garmonicas[0] = gar;

            res.AdcMinVal = Utility.Convert.GetFloat(mess, 12);
            res.AdcMaxVal = Utility.Convert.GetFloat(mess, 16);

            return res;
        }


        /// <summary>
        /// Get device calibr file calibration
        /// It need for correctly work of substitution function
        /// </summary>
        /// <returns>response of packet</returns>
        public override byte[] get4toto()
        {
            // Returns the reply for the single register at 0x1000 without decoding it.
            UInt16 addr = (UInt16)0x1000;
            return modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 1);
        }

        // Получить калибровочный коофициент AOS
        public override float GetKoef(int numAos)
        {
            // Each channel's settings block is 256 registers from 0x14E0, and this reads the float
            // at its start, which GetAdcChanelSetting stores as OffsetAdc; channel 1 reads 0x15E0.
            // A failed read gives 0.
            UInt16 addr = (UInt16)(StartAddrAosSettings + numAos * LengthOneSetting);

            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(2));

            float res = 0;

            if (mess != null)
                res = Utility.Convert.GetFloat(mess, 0);

            return res;
        }

        public override bool SetKoef(int numAos, float val)
        {
            // Writes the two registers GetKoef reads, as the word pair GetDWord makes of the
            // float. Returns true only when a reply arrives.
            UInt16 addr = (UInt16)(StartAddrAosSettings + numAos * LengthOneSetting);

            UInt16[] woe = Utility.Convert.GetDWord((float)val);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(woe.Length),
                   woe) != null;
        }



        /// <summary>
        /// numAos is ignored and replaced by 5, so this always writes channel 5's settings at
        /// offset 124, where GetAdcChanelSetting reads OffsetAdcT.
        /// </summary>
        public override bool SetKoefT(int numAos, float val)
        {
            numAos = 5;
            UInt16 addr = (UInt16)(StartAddrAosSettings + numAos * LengthOneSetting + 4 + 120);

            UInt16[] woe = Utility.Convert.GetDWord((float)val);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(woe.Length),
                   woe) != null;
        }

        /// <summary>
        /// Also always channel 5, at register offset 126, just after SetKoefT's value.
        /// </summary>
        public override bool SetKoefTransformT(int numAos, float val)
        {
            numAos = 5;
            UInt16 addr = (UInt16)(StartAddrAosSettings + numAos * LengthOneSetting + 4 + 120 + 2);

            UInt16[] woe = Utility.Convert.GetDWord((float)val);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(woe.Length),
                   woe) != null;
        }

        // Получить коэффициент гармоники
        public override float GetKoefGarmonic(int numAos)
        {
            // Register offset 2 of the channel block, which GetAdcChanelSetting stores as Ku1.
            UInt16 addr = (UInt16)(StartAddrAosSettings + numAos * LengthOneSetting + 2);

            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(2));

            float res = 0;

            if (mess != null)
                res = Utility.Convert.GetFloat(mess, 0);

            return res;
        }

        // Записать калибровочный коофициент AOS
        public override bool SetKoefGarmonic(int numAos, float val, int numGarmonic = 0)
        {
            // numGarmonic moves the write two registers per step from offset 2. The default 0
            // writes the register GetKoefGarmonic reads, and 1 reaches offset 4, the first range
            // boundary.
            UInt16 addr = (UInt16)(StartAddrAosSettings + numAos * LengthOneSetting + (2 + numGarmonic * 2));

            UInt16[] woe = Utility.Convert.GetDWord(val);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(woe.Length),
                   woe) != null;
        }

        // Записать калибровочный коофициент AOS
        public override bool SetLeftGranRange(int numAos, int numRange, float val)
        {
            // Range n's left boundary is at register offset 4 + 2n, where GetAdcChanelSetting
            // reads Ranges[n].LeftGran; range 3 is at offset 10.
            UInt16 addr = (UInt16)(StartAddrAosSettings + numAos * LengthOneSetting + (4 + numRange * 2));

            UInt16[] woe = Utility.Convert.GetDWord(val);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(woe.Length),
                   woe) != null;
        }

        public override bool SetLeftGranRangeCos(int numRange, float val)
        {
            // The cos block at 0x1F00 has no offset or gain fields before its ranges, so range n's
            // boundary is at 0x1F00 + 2n.
            UInt16 addr = (UInt16)(StartAddrSettingsCos + (numRange * 2));

            UInt16[] woe = Utility.Convert.GetDWord(val);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(woe.Length),
                   woe) != null;
        }

        // Записать калибровочный коофициент AOS
        public override bool SetKoefKRange(int numAos, int numRange, float val)
        {
            // 4 * 10 skips the 20 boundaries of two registers each, so KoefK of range n is at
            // offset 44 + 2n, matching GetAdcChanelSetting.
            UInt16 addr = (UInt16)(StartAddrAosSettings + numAos * LengthOneSetting + (4 + 4 * 10 + numRange * 2));

            UInt16[] woe = Utility.Convert.GetDWord(val);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(woe.Length),
                   woe) != null;
        }

        // Записать калибровочный коофициент AOS
        public override bool SetKoefBRange(int numAos, int numRange, float val)
        {
            // 4 * 20 skips boundaries and K coefficients, 40 registers each, so KoefB of range n
            // is at offset 84 + 2n.
            UInt16 addr = (UInt16)(StartAddrAosSettings + numAos * LengthOneSetting + (4 + 4 * 20 + numRange * 2));

            UInt16[] woe = Utility.Convert.GetDWord(val);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(woe.Length),
                   woe) != null;
        }

        public override bool SetKoefBRangeCos(int numRange, float val)
        {
            // The cos block's 30 boundaries fill 60 registers, so KoefB of range n is at 0x1F00 +
            // 60 + 2n.
            UInt16 addr = (UInt16)(StartAddrSettingsCos + 60 + (numRange * 2));

            UInt16[] woe = Utility.Convert.GetDWord(val);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(woe.Length),
                   woe) != null;
        }

        // Получить все настройки АЦП
        public override AdcChanelsSettings[] GetAdcChanelsSettings()
        {
            AdcChanelsSettings[] result = new AdcChanelsSettings[COUNT_ADC];
            for (int i = 0; i < COUNT_ADC; ++i)
            {
                // The 20-range object is replaced by GetAdcChanelSetting's result, so a failed
                // channel gives a null entry.
                result[i] = new AdcChanelsSettings(20);
                result[i] = GetAdcChanelSetting(i);
            }
            return result;
        }

        public override AdcChanelsSettings GetAdcChanelsSettingsCos()
        {
            // 30 ranges of two floats take 120 registers, read as two 60-register requests from
            // 0x1F00 and 0x1F3C and joined. Either failure returns null.
            AdcChanelsSettings result = new AdcChanelsSettings(30);
            int addr = StartAddrSettingsCos;

            byte[] mess01 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(60));

            byte[] mess16 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr + 60),
                   (Int32)(60));

            if (mess01 == null || mess16 == null)
                return null;

            byte[] mess = new byte[mess01.Length + mess16.Length];
            for (int i = 0; i < mess01.Length; i++)
            {
                mess[i] = mess01[i];
            }

            for (int i = 0; i < mess16.Length; i++)
            {
                mess[mess01.Length + i] = mess16[i];
            }

            int numRange = result.Ranges.Length;
            int numByte = 0;

            for (int i = 0; i < numRange; i++)
            {
                // Boundaries occupy bytes 0 to 119, and B coefficients start at byte 120, which is
                // numRange * 4. Range 2 reads bytes 8 and 128.
                result.Ranges[i].LeftGran = Utility.Convert.GetFloat(mess, numByte + i * 4);
                result.Ranges[i].KoefB = Utility.Convert.GetFloat(mess, numByte + i * 4 + numRange * 4);
            }

            return result;
        }


        /// <summary>
        /// Get devuce AdrEE calibration settings for input AOS
        /// </summary>
        /// <param name="numAos">input AOS index</param>
        /// <returns></returns>
        public override AdcChanelsSettings GetAdcChanelSetting(int numAos)
        {
            // Reads the first 128 of the channel's 256 registers as two 64-register requests and
            // joins them into 256 bytes. Either failure returns null.
            AdcChanelsSettings result = new AdcChanelsSettings(20);
            int addr = StartAddrAosSettings + numAos * LengthOneSetting;

            byte[] mess01 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr),
                   (Int32)(64));

            byte[] mess16 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)(addr + 64),
                   (Int32)(64));

            if (mess01 == null || mess16 == null)
                return null;

            byte[] mess = new byte[mess01.Length + mess16.Length];
            for (int i = 0; i < mess01.Length; i++)
            {
                mess[i] = mess01[i];
            }

            for (int i = 0; i < mess16.Length; i++)
            {
                mess[mess01.Length + i] = mess16[i];
            }

            // Byte layout: OffsetAdc at 0 and Ku1 at 4, then 20 boundaries from 8, 20 K
            // coefficients from 88 and 20 B coefficients from 168, four bytes each.
            result.OffsetAdc = Utility.Convert.GetFloat(mess, 0);
            result.Ku1 = Utility.Convert.GetFloat(mess, 4);
            int numByte = 8;

            int numRange = result.Ranges.Length;

            for (int i = 0; i < numRange; i++)
            {
                result.Ranges[i].LeftGran = Utility.Convert.GetFloat(mess, numByte + i * 4);
                result.Ranges[i].KoefK = Utility.Convert.GetFloat(mess, numByte + i * 4 + numRange * 4);
                result.Ranges[i].KoefB = Utility.Convert.GetFloat(mess, numByte + i * 4 + numRange * 4 * 2);
            }

            // numByte moves past the 240 bytes of ranges to 248, register offset 124, where
            // SetKoefT writes OffsetAdcT. KuT follows at byte 252, SetKoefTransformT's register
            // offset 126.
            numByte += numRange * 12;

            result.OffsetAdcT = Utility.Convert.GetFloat(mess, numByte);
            numByte += 4;
            result.KuT = Utility.Convert.GetFloat(mess, numByte);
            return result;
        }

        /// <summary>
        /// numGarmonic 0 reads the float at the start of the channel's data block, which
        /// GetAdcChanelData stores as constVal. Harmonic n reads offset 2 + 4(n - 1), so 1 is at
        /// offset 2 and 2 at offset 6, four registers per harmonic. A failed read gives 0.
        /// </summary>
        public override float GetAdcChanelNumGarmonic(int numAos, int numGarmonic)
        {
            float res = 0;
            int step = LengthOneData;
            int start = StartAddrAosData;
            int addr = start + numAos * step;
            byte[] mess;
            if (numGarmonic == 0)
            {
                mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                    (UInt16)(addr),
                    (Int32)(2));
            }
            else
            {
                addr = addr + 2 + (numGarmonic - 1) * 4;

                mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                    (UInt16)(addr),
                    (Int32)(2));
            }
            if (mess != null)
                res = Utility.Convert.GetFloat(mess, 0);

            return res;
        }
        #endregion
        #region Функции работы с устройством


        public override bool SaveTableCalibr()
        {
            // Command value 7 to register 0x0001 via SendRequest2 with 1500 and 2 as extra
            // arguments. True is returned whatever the reply.
            UInt16[] buf = { 7 };
            modbusTransport.SendRequest2(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                  (UInt16)0x0001,
                  (Int32)buf.Length,
                  buf, 1500, 2);
            return true;
        }

        public override bool RecoveryFactoryTableCalibr()
        {
            // Same as SaveTableCalibr with value 8.
            UInt16[] buf = { 8 };
            modbusTransport.SendRequest2(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                  (UInt16)0x0001,
                  (Int32)buf.Length,
                  buf, 1500, 2);
            return true;
        }

        // Получить настройки RS485
        public override byte[] GetSettingsRs485()
        {
            // Function 65 with the read-parameters subfunction and a one-byte payload. The 0 here
            // and the 1 in GetSettingsUsb select which parameters are read. The raw reply is
            // returned.
            UInt16 adr = (UInt16)mbuf65_SubfunctionCode.MBUF65_SC_READ_RS485_PARAMETERS;
            byte[] len = { 0 };

            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                      adr,
                      (Int32)len.Length,
                      len,1000, 2);
        }

        // Получить настройки USB
        public override byte[] GetSettingsUsb()
        {
            // Uses the same subfunction as GetSettingsRs485; only the payload byte, 1, differs.
            UInt16 adr = (UInt16)mbuf65_SubfunctionCode.MBUF65_SC_READ_RS485_PARAMETERS;
            byte[] len = { 1 };

            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                      adr,
                      (Int32)len.Length,
                      len, 1000, 2);
        }

        // Задать настройки USB/RS485
        public override byte[] SetSettingsRs485Usb(byte[] settings)
        {
            // Sends the caller's bytes unchanged as the write subfunction's payload. A null array
            // throws at settings.Length.
            UInt16 adr = (UInt16)mbuf65_SubfunctionCode.MBUF65_SC_WRITE_RS485_PARAMETERS;

            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                      adr,
                      (Int32)settings.Length,
                      settings, 1000, 2);
        }

        /// <summary>
        /// Проверить прошивка ли подключена
        /// </summary> 
        public override bool checkIsFirmware()
        {
            // Any reply to a 64-register read at 0x100 counts as true; its content is not
            // examined.
            byte[] mess = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (UInt16)0x100,
                   (Int32)64);

            return mess == null ? false : true;
        }

        public override byte[] GetDevInfo(byte[] listParam)
        {
            // Passes listParam as the payload of the device-info subfunction and returns the raw
            // reply.
            UInt16 idFun = (UInt16)mbuf65_SubfunctionCode.MBUF65_SC_GET_DEVICE_INFO;

            byte[] res = modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                      idFun,
                      (Int32)listParam.Length,
                      listParam,1000, 2);

            return res;
        }

        // Перезагрузить в бутлоадер.
        public override bool RebootToBootloader()
        {
            // Sends the update subfunction with no payload and returns true whatever the reply.
            UInt16 adr = (UInt16)mbuf65_SubfunctionCode.MBUF65_SC_UPDATE_FIRMWARE;

            modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                      adr,
                      0,
                      null, 1000, 2);
            return true;
        }

        // Задать состояние диодов
        public override bool SetSostDiods(int Sost)
        {
            UInt16 addr = (UInt16)(0x122);
            UInt16[] data = new UInt16[1];
            // Copies Sost into three two-bit fields, bits 0-1, 2-3 and 4-5: Sost 2 gives 0x2A and
            // Sost 3 gives 0x3F. A Sost wider than two bits spills into the next field.
            data[0] = (UInt16)(Sost | (Sost << 2) | (Sost << 4));

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                      addr,
                      1,
                      data) != null;
        }

        public override bool SetSostDiod(int Sost, int numSign)
        {
            UInt16 addr = (UInt16)(0x122);
            UInt16[] data = new UInt16[1];
            // Sets one two-bit field and zeroes the others, because the register is written whole.
            // Example: Sost 3 with numSign 1 gives 0x0C.
            data[0] = (UInt16)(Sost << (numSign * 2));

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                      addr,
                      1,
                      data) != null;
        }

        // Задать состояние мигающих лампочек
        public override bool SetSostBlinkers(int Sost)
        {
            UInt16 addr = (UInt16)(0x120);
            UInt16[] data = new UInt16[1];
            // ORs Sost shifted to each of the seven positions, so Sost 1 gives 0x7F. A wider Sost
            // overlaps its neighbours: 3 gives 0xFF.
            for (var i = 0; i < COUNT_BLINKERS; i++)
            {
                data[0] |= (UInt16)(Sost << i);
            }
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                      addr,
                      1,
                      data) != null;
        }

        public override bool SetSostBlinkers(int numBlinker, int Sost)
        {
            UInt16 addr = (UInt16)(0x120);
            UInt16[] data = new UInt16[1];
            // Only numBlinker's position is set, so the other blinker bits in 0x120 are written as
            // 0.
            data[0] |= (UInt16)(Sost << numBlinker);
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                      addr,
                      1,
                      data) != null;
        }

        public override FileInfomations OpenFileInf(byte typeOpen, string pathFile)
        {
            // Opens through OpenFile with its default arguments and wraps the raw reply in
            // FileInfomations. Null means no reply.
            byte[] inf = OpenFile(typeOpen, pathFile);
            if (inf == null)
                return null;

            return new FileInfomations(inf);
        }

        //Одиночный пуск
        public override bool PuskOscill()
        {
            // Value 1 to the command register 0x0001. The next four methods use the same register
            // with 2, 4, 0x11 and 5, and each reports only whether a reply came back.
            UInt16[] buf = { 1 };

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                  (UInt16)0x0001,
                  (Int32)buf.Length,
                  buf) != null;
        }


        public override bool OnBle()
        {
            UInt16[] buf = { 2 };

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                  (UInt16)0x0001,
                  (Int32)buf.Length,
                  buf) != null;
        }

        //Сбросить максиметры
        public override bool ResetMaxim()
        {
            UInt16[] buf = { 4 };

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                  (UInt16)0x0001,
                  (Int32)buf.Length,
                  buf) != null;
        }

        //Сбросить сигнал - Техническая регистрация
        public override bool ResetTechRegistration()
        {
            UInt16[] buf = { 0x11 };

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                  (UInt16)0x0001,
                  (Int32)buf.Length,
                  buf) != null;
        }

        //Перезагрузка устройства
        public override bool RestartDevice()
        {
            UInt16[] buf = { 5 };

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                  (UInt16)0x0001,
                  (Int32)buf.Length,
                  buf) != null;
        }

        //Удалить все осциллограммы
        public override bool DeleteAllOscill()
        {
            UInt16[] buf = { 6 };

            // Goes through SendRequest2 with 10000 and 1 instead of the plain request, and returns
            // true whatever the reply.
            modbusTransport.SendRequest2(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                  (UInt16)0x0001,
                  (Int32)buf.Length,
                  buf, 10000, 1);

            return true;
        }

        // Сбросить параметры подстройки в значения по умолчанию для первой версии программы в устройстве.
        public override bool RecoveryDefaultUst()
        {
            UInt16[] buf = { 0x9 };

            // Value 9 to the command register. The reply is ignored.
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                  (UInt16)0x0001,
                  (Int32)buf.Length,
                  buf);
            return true;
        }
        #endregion

        #region Watch and delete Oscillogramm

        // Получить количество осциллограмм без сброса
        public override ushort? ReadCountOscill()
        {
            // Function 65 subfunction with no payload. The count is the word in reply bytes 0 and
            // 1, and null means no reply.
            UInt16 adr = (UInt16)mbuf65_SubfunctionCode.MBUF65_SC_GET_NUMBER_OF_OSCILLOGRAMS;

            byte[] data = modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                      adr,
                      0,
                      null, 1000, 2);
            if (data == null)
                return null;

            return (UInt16)(Utility.Convert.GetWord(data, 0));
        }

        // Считать список осциллограмм
        public override List<OscillInfomations> GetOscillsList(UInt16 count, UInt16 idxBaseOscil, bool isNewVer = false, System.Collections.Generic.List<string> DiNameList = null)
        {
            // Asks for count records starting at idxBaseOscil in batches of at most 10, each
            // record 21 bytes. Returns null if any batch fails, is shorter than one record or
            // throws while parsing.
            List<OscillInfomations> result = new List<OscillInfomations>();

            UInt16 adr = (UInt16)mbuf65_SubfunctionCode.MBUF65_SC_GET_OSCILLOGRAM_INFO;
            UInt16 numOscill = 0;

            while (count > numOscill)
            {
                // Example: count 23 from base 100 asks for 10 at 100, 10 at 110 and 3 at 120.
                UInt16 numStart = (UInt16)(idxBaseOscil + numOscill);
                // Fewer than 10 remaining records are asked for as they are.
                UInt16 numEnd = (UInt16)(((count - numOscill) / 10) == 0 ? count - numOscill : 10);

                byte[] numS = Utility.Convert.GetByte(numStart);
                byte[] numE = Utility.Convert.GetByte(numEnd);
                // The payload is the start index, then the batch size, two bytes each from
                // GetByte.
                byte[] lenMess = new byte[4];
                lenMess[0] = numS[0];
                lenMess[1] = numS[1];
                lenMess[2] = numE[0];
                lenMess[3] = numE[1];

                byte[] data = modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                      adr,
                      lenMess.Length,
                      lenMess, 1000, 2);
                if ((data == null) || (data.Length < 21))
                    return null;

                try
                {
                    // numOscill advances per parsed record, so a reply with fewer records than
                    // asked makes the next batch start right after the last record received. Each
                    // pass parses at least one record, which lets the loop end.
                    for (int i = 0; i < data.Length / 21; ++i)
                    {
                        ++numOscill;
                        // isNewVer selects TypeDeviceIris 1 or 0 for the parser.
                        result.Add(new OscillInfomations(data, i * 21, (TypeDeviceIris)(isNewVer ? 1 : 0), null));
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return result;
        }
        #endregion

        #region File manipulation

        //Открыть файл или папку
        public override byte[] OpenFile(byte typeOpen, string pathFile, bool isSpec = false, int timeoutMs = 5000)
        {
            // The payload is typeOpen, the path's ASCII bytes and a closing zero, so "/A" gives
            // typeOpen, '/', 'A', 0. Encoding.ASCII replaces any non-ASCII character with '?'.
            UInt16 adr = (UInt16)mbuf65_SubfunctionCode.MBUF65_SC_OPEN_FILE;
            byte[] pathFileBuf = Encoding.ASCII.GetBytes(pathFile);

            byte[] buf = new byte[1 + pathFileBuf.Length + 1];
            buf[0] = typeOpen;
            Array.Copy(pathFileBuf, 0, buf, 1, pathFileBuf.Length);
            buf[buf.Length - 1] = 0;


            // isSpec sends through SendRequestAddr249_fun65 with 3 as the last argument; the other
            // path uses 2. timeoutMs is passed on either way.
            if (isSpec)
            {
                return modbusTransport.SendRequestAddr249_fun65(MB_Functions.MB_USER_FUNCTION_65,
                     adr,
                     buf.Length,
                     buf, timeoutMs, 3);
            }else
            {
                return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                     adr,
                     buf.Length,
                     buf, timeoutMs, 2);
            }
        }

        // Закрыть файл
        public override byte[] CloseFile(byte id, bool isSpec = false)
        {
            // The payload is just the file id taken from OpenFile's reply.
            UInt16 adr = (UInt16)mbuf65_SubfunctionCode.MBUF65_SC_CLOSE_FILE;
            byte[] buf = new byte[1] { id };

            if (isSpec)
            {
                return modbusTransport.SendRequestAddr249_fun65(MB_Functions.MB_USER_FUNCTION_65,
                    adr,
                    buf.Length,
                    buf, 1000, 3);
            }else
            {
                return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                    adr,
                    buf.Length,
                    buf,1000,2);
            }
        }
        public override byte[] GetBlockFile(byte id, int offset, byte lenghtData, bool isSpec = false)
        {
            // Six-byte payload: the id, the four bytes GetByte makes of offset, and the number of
            // bytes to read.
            UInt16 adr = (UInt16)mbuf65_SubfunctionCode.MBUF65_SC_READ_FILE;
            byte[] buf = new byte[6];
            buf[0] = id;

            byte[] offsetB = Utility.Convert.GetByte(offset);
            Array.Copy(offsetB, 0, buf, 1, offsetB.Length);

            buf[5] = lenghtData;

            if (isSpec)
            {
                return modbusTransport.SendRequestAddr249_fun65(MB_Functions.MB_USER_FUNCTION_65,
                    adr,
                    buf.Length,
                    buf, 1000, 3);
            }else
            {
                return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                    adr,
                    buf.Length,
                    buf, 1000, 2);
            }
        }
        
        /// <summary>
        /// Overload without isSpec; it uses the ordinary path.
        /// </summary>
        public override byte[] GetBlockFile(byte id, int offset, byte lenghtData)
        {
            return GetBlockFile(id, offset, lenghtData, false);
        }

        //Получить файл
        public override byte[] GetFile(FileInfomations inf, bool isSpec = false)
        {
            // Reads inf.sizeFile bytes in blocks and returns null if any block gets no reply or an
            // empty one. A size of 0 returns an empty array without any request.
            int fileSize = (int)inf.sizeFile;
            byte[] buffData = new byte[fileSize];

            int offset = 0;

            while (offset < fileSize)
            {
                // Blocks are 241 bytes while at least 241 remain, then the remainder, so 500 bytes
                // take 241, 241 and 18.
                byte lenBuf = (fileSize - offset) / (240 + 1) > 0 ? (byte)(240 + 1) : (byte)((fileSize - offset) % (240 + 1));

                byte[] res = GetBlockFile(inf.id, offset, lenBuf, isSpec);
                if ((res == null) || (res.Length == 0))
                    return null;

                // The first five reply bytes are skipped, and lenBuf bytes are copied from there.
                // A reply shorter than 5 + lenBuf makes Array.Copy throw ArgumentException.
                Array.Copy(res, 5, buffData, offset, lenBuf);
                offset += lenBuf;
            }
            return buffData;
        }

        public override byte[] GetFile(FileInfomations inf)
        {
            return GetFile(inf, false);
        }

        //Запись фрагмента файла в указанную ячейку памяти
        public override byte[] SetBlockFile(byte id, int offset, byte[] data, int lenghtData, bool isSpec = false)
        {
            // The payload is the id, the four bytes of offset from GetByte and the first
            // lenghtData bytes of data. A data array shorter than that makes Array.Copy throw.
            UInt16 adr = (UInt16)mbuf65_SubfunctionCode.MBUF65_SC_WRITE_FILE;

            byte[] buf = new byte[5 + lenghtData];
            buf[0] = id;
            Array.Copy(Utility.Convert.GetByte(offset), 0, buf, 1, 4);
            Array.Copy(data, 0, buf, 5, lenghtData);

            byte[] res = null;
            if (isSpec == false)
            {
                res = modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                        adr, buf.Length, buf, 1000, 2);
            }else
            {
                res = modbusTransport.SendRequestAddr249_fun65(MB_Functions.MB_USER_FUNCTION_65,
                        adr, buf.Length, buf, 1000, 3);
            }

            // The reply is accepted only when it is longer than five bytes and bytes 1 to 4, read
            // high byte first, equal offset. Otherwise the method returns null, which the
            // configuration upload treats as a failed attempt.
            if ((res != null) && (res.Length > 5) && (((res[1] << 24) | (res[2] << 16) | (res[3] << 8) | (res[4])) == offset))
                return res;

            return null;
        }

        //Задать файл конфигурации
        public override bool SetFileConfiguration(System.IO.FileStream fileFk)
        {
            // Opens /PRJ/project.bin with type 0 and uses the first reply byte as the file id for
            // every write and for the close.
            byte[] id = OpenFile(0, "/PRJ/project.bin");
            if (id == null)
                return false;

            // The file is sent in chunks of up to 235 bytes, each written at its running offset
            // pos.
            byte[] buff = new byte[235];

            int pos = 0;

            while (pos < fileFk.Length)
            {
                int len = fileFk.Read(buff, 0, 235);

                // Each chunk gets up to three attempts. After the third failure the file is closed
                // and false is returned, with the earlier chunks already written.
                for (int i = 1, num = 3; i <= num; i++)
                {
                    var res = SetBlockFile(id[0], pos, buff, len);

                    if (res != null)
                        break;

                    if (i == num)
                    {
                        CloseFile(id[0]);
                        return false;
                    }
                }

                pos += len;
            }

            CloseFile(id[0]);
            // After the close, ApplyFileConfig(0) is sent and its reply ignored. True means every
            // chunk passed SetBlockFile's offset check, not that the project was applied.
            ApplyFileConfig(0);

            return true;
        }

        //Задать файл конфигурации
        public override bool SetFileConfiguration(byte[] fileFk)
        {
            // Wraps the array in a MemoryStream so the same chunk loop as the FileStream overload
            // runs over it. The loop stops at the array's length.
            System.IO.Stream fileFkses = new System.IO.MemoryStream(fileFk);

            byte[] id = OpenFile(0, "/PRJ/project.bin");
            if (id == null)
                return false;

            byte[] buff = new byte[235];

            int pos = 0;

            while (pos < fileFk.Length)
            {
                int len = fileFkses.Read(buff, 0, 235);

                for (int i = 1, num = 3; i <= num; i++)
                {
                    var res = SetBlockFile(id[0], pos, buff, len);

                    if (res != null)
                        break;

                    if (i == num)
                    {
                        CloseFile(id[0]);
                        return false;
                    }
                }

                pos += len;
            }

            CloseFile(id[0]);
            ApplyFileConfig(0);

            return true;
        }

        public override byte[] ApplyFileConfig(byte typeApply = 0)
        {
            // One-byte payload carrying the apply type; SetFileConfiguration sends 0.
            UInt16 adr = (UInt16)mbuf65_SubfunctionCode.MBUF65_SC_APPLY_PROJECT;
            byte[] buf = new byte[1] { typeApply };

            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                        adr, buf.Length, buf, 1000, 2);
        }
        #endregion

        #region Работа с тестированием CAN
        public override bool SetModeTestCan()
        {
            // Writes 1 to register 0x2014. Returns true when a reply comes back.
            UInt16 addr = 0x2014;
            UInt16[] buf = new UInt16[1];
            buf[0] = 1;

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                      addr, 1, buf) != null;
        }

        public override bool SetSpeedTestCan(UInt16 numSpeed)
        {
            // numSpeed goes unchanged into register 0x2020.
            UInt16 addr = 0x2020;
            UInt16[] buf = new UInt16[1];
            buf[0] = numSpeed;

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                      addr, 1, buf) != null;
        }

        public override bool ResetModeTestCan()
        {
            // This writes the value 0x2015 to the command register 0x0001, not to 0x2014 as
            // SetModeTestCan does, and returns true whatever the reply.
            UInt16[] buf = { 0x2015 };

            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                  (UInt16)0x0001,
                  (Int32)1,
                  buf);
            return true;
        }
        #endregion
    }
}
