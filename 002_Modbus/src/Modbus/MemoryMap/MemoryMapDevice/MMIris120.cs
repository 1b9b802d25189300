/*
 * Maps the generic operations of MMBaseDevice onto one device's Modbus register layout. Most
 * methods send one or more requests through the inherited modbusTransport, treat a null reply as
 * failure and decode the reply bytes, two per register, with Modbus.Utility.Convert. Settings are
 * addressed by Iris120IdUst ids: Iris120Ust gives each id's register address and size, and id
 * arrays stand for runs of consecutive registers. GetSettings and SetSettings therefore move whole
 * int arrays indexed by id. Commands are codes written to register 1. Files and oscillograms use
 * function 65 subfunctions, where a file is opened, read or written in blocks, then closed.
 */
using System;
using System.Linq;

using IrisTransport;

using Modbus.Utility;
using Modbus.ModbusClient.MemoryMapDevice;
using Modbus.ModbusClientNS;

using Convert = Modbus.Utility.Convert;

namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Holds no device data between calls. Apart from the address constants, it keeps only the
    /// serviceUsts list and the id set in the constructor, so results come from the device at the
    /// time of each read.
    /// </summary>
    public class MMIris120 : MMBaseDevice
    {
        /// <summary>
        /// Number of analog-output binding pairs that GetAosBpSettings reads. Each pair is a bind
        /// register followed by a setting register, so 3 pairs span registers 1328 to 1333.
        /// GetAosTypeBind and GetAosTypeSetting address these same registers one at a time.
        /// </summary>
        private const int MAX_BP_AOS_COUNT = 3;

        /// <summary>
        /// These counts size the arrays that the input, output, LED, blinker and diagnostic methods
        /// return. They also set how many registers those methods ask for, rounded up to whole
        /// 16-bit registers: 15 inputs fit in one register, while the 24 BIS bits need two.
        /// </summary>
        public override int COUNT_BLINKERS { get { return 7; } }
        public override int COUNT_ADC { get { return 6; } }
        public override int COUNT_AOS { get { return 12; } }
        public override int COUNT_DI { get { return 15; } }
        public override int COUNT_DO { get { return 4; } }
        public override int COUNT_BOS { get { return 11; } }
        public override int COUNT_DIODS { get { return 6; } }
        public override int COUNT_BIS { get { return 24; } }
        public override int COUNT_SIGN_DIAG { get { return 17; } }
        /// <summary>
        /// First register of the meter block. GetMaximetr places meter n at 360 + n*8, so 14 meters
        /// of 8 registers take registers 360 to 471, the span GetMaximetrs reads in one request.
        /// </summary>
        public override int ADDR_MAXIM { get { return 360; } }
        /// <summary>
        /// Channel n's measured-data block starts at StartAddrAosData + n*LengthOneData registers.
        /// Channel 2 starts at 4352 + 2*96 = 4544, and GetAdcChanelData reads the whole 96-register
        /// block.
        /// </summary>
        public override int StartAddrAosData { get { return 4352; } }
        public override int LengthOneData { get { return 96; } }
        /// <summary>
        /// Calibration settings for channel n start at 5344 + n*256. In that area
        /// GetAdcChanelSetting finds the ADC offset, Ku1, three 20-entry float tables and the T
        /// values, and the SetKoef* writers compute their offsets against the same layout.
        /// </summary>
        public override int StartAddrAosSettings { get { return 5344; } }
        /// <summary>
        /// Start of the cos table: 30 left bounds in registers 7936 to 7995, then 30 B coefficients
        /// from 7996. GetAdcChanelsSettingsCos, SetLeftGranRangeCos and SetKoefBRangeCos all use
        /// this layout.
        /// </summary>
        public override int StartAddrSettingsCos { get { return 7936; } }
        public override int LengthOneSetting { get { return 256; } }
        /// <summary>
        /// Returns the id the constructor stored in the base field idDevice_.
        /// </summary>
        public override uint IdDevice
        {
            get
            {
                return this.idDevice_;
            }
        }

        /// <summary>
        /// Three setting-id blocks that GetSettingsForService reads, one request per block,
        /// starting at the first id's register. Reply words are assigned to the ids by position, so
        /// each array must list ids of consecutive registers in order.
        /// </summary>
        private System.Collections.Generic.List<Iris120IdUst[]> serviceUsts = new System.Collections.Generic.List<Iris120IdUst[]>() {
            Iris120Ust.s_pSETTINGS_0x0300_0x030E,
            Iris120Ust.s_pSETTINGS_0x0311_0x0328,
            Iris120Ust.s_pSETTINGS_0x03B0_0x03BD
            };
        /// <summary>
        /// Stores the MB_ID_IRIS120 value as this device's id; the transport and the ID register
        /// address come from MMBaseDevice.
        /// </summary>
        public MMIris120() : base()
        {
            this.idDevice_ = (uint)MemoryMapId.MB_ID_IRIS120;
        }

        #region Получение данных
        /// <summary>
        /// Получить идентификатор устройства
        /// </summary>
        public override UInt16 GetId()
        {
            UInt16 resId = 0;
            // Reads the single ID register. With no reply the result stays 0, so 0 also stands for
            // a device that did not answer.
            byte[] resReadReg = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)ADDR_ID_DEVICE, 1);
            if (resReadReg != null)
                resId = Convert.GetWord(resReadReg[0], resReadReg[1]);
            return resId;
        }

        /// <summary>
        /// Получить серийный номер
        /// </summary>
        /// <returns><c>0</c>, если серийный номер не был получен<br/>Иначе, серийный номер</returns>
        public override Int32 GetSerialNum()
        {
            // The serial number lives in the two registers right after the ID register, and
            // Convert.GetDWord joins them into one 32-bit value.
            return Convert.GetDWord(modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)(ADDR_ID_DEVICE + 1), 2),
                0);
        }

        /// <summary>
        /// Установить серийный номер
        /// </summary>
        public override void SetSerialNum(UInt32 SerialNum)
        {
            // Splits the number into register words with Convert.GetWords and writes them back to
            // the same two registers that GetSerialNum reads.
            UInt16[] reg = Convert.GetWords(SerialNum);
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, (UInt16)(ADDR_ID_DEVICE + 1),
               reg.Length, reg);
        }

        public override void SetSerialNum(String SerialNum)
        {
            UInt32 serial;

            // Text that does not parse as UInt32 is ignored and nothing is sent. Examples are an
            // empty string, a negative number or a value above 4294967295.
            if (UInt32.TryParse(SerialNum, out serial))
                SetSerialNum(serial);
        }

        /// <summary>
        /// Получить версию ПО основного модуля
        /// </summary>
        public override String GetVersionPO()
        {
            String ver = "";
            int addr = 0;
            // Reads three registers from 261. The length check demands all 6 bytes before any
            // field is decoded; otherwise an empty string is returned.
            byte[] res = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 261, 3);
            if (res != null && res.Length >= 6)
            {
                // The first register packs three fields: the top 5 bits of byte 0, then 5 bits
                // made of byte 0's low 3 bits and byte 1's top 2 bits, then byte 1's low 6 bits.
                // The second register is the fourth field. For bytes 0x0A, 0x45 the fields are 1,
                // (0x28 | 1) & 0x1F = 9 and 0x45 & 0x3F = 5, which gives 1.9.5.x.
                int v1 = res[addr] >> 3;
                int v2 = ((res[addr] << 2 | res[addr + 1] >> 6) & 0x1f);
                int v3 = (res[addr + 1] & 0x3f);
                int v4 = Convert.GetWord(res[2], res[3]); ;
                ver = v1.ToString() + "." + v2.ToString() + "." + v3.ToString() + "." + v4.ToString();
            }
            return ver;
        }
        public override int GetVersionPORev()
        {
            int addr = 0;
            // Sends the same 3-register read as GetVersionPO but returns only the word in the
            // second register, the fourth version field. It returns 0 when the reply is missing or
            // short.
            byte[] res = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 261, 3);

            if (res != null && res.Length >= 6)
            {
                int v1 = res[addr] >> 3;
                int v2 = ((res[addr] << 1 | res[addr + 1] >> 6) & 0x0f);
                int v3 = (res[addr + 1] & 0x3f);
                int v4 = Convert.GetWord(res[2], res[3]); ;
                return v4;
            }
            return 0;
        }

        /// <summary>
        /// Получить версию ПО BLE 
        /// </summary>
        public override String GetVersionBLE()
        {
            String ver = "";
            int addr = 0;
            // The BLE version takes four whole registers from 2304, one register per field, so 8
            // reply bytes are needed. With fewer bytes or no reply the result is an empty string.
            byte[] res = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 2304, 4);
            if (res != null && res.Length >= 8)
            {
                int v1 = Convert.GetWord(res[addr], res[addr + 1]);
                addr += 2;
                int v2 = Convert.GetWord(res[addr], res[addr + 1]);
                addr += 2;
                int v3 = Convert.GetWord(res[addr], res[addr + 1]);
                addr += 2;
                int v4 = Convert.GetWord(res[addr], res[addr + 1]);
                addr += 2;
                ver = v1.ToString() + "." + v2.ToString() + "." + v3.ToString() + "." + v4.ToString();
            }
            return ver;
        }
        public override int GetVersionBLERev()
        {
            int addr = 0;
            // Returns only the fourth of the four words, or 0 when the reply is missing or shorter
            // than 8 bytes.
            byte[] res = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 2304, 4);

            if (res != null && res.Length >= 8)
            {
                int v1 = Convert.GetWord(res[addr], res[addr + 1]);
                addr += 2;
                int v2 = Convert.GetWord(res[addr], res[addr + 1]);
                addr += 2;
                int v3 = Convert.GetWord(res[addr], res[addr + 1]);
                addr += 2;
                ushort v4 = Convert.GetWord(res[addr], res[addr + 1]);
                addr += 2;
                return v4;
            }
            return 0;
        }

        /// <summary>
        /// Получить дату и время изготовления устройства
        /// </summary>
        public override DateTime GetDateTimeProductionDevice()
        {
            DateTime date;

            // Reads registers 259 and 260. The first packs day, month and year; the second holds
            // minute and then hour as single bytes.
            byte[] context = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                259, 2);
            if (context == null)
                return new DateTime();

            int addr = 0;
            // Day is the top 5 bits of byte 0. Month is byte 0's low 3 bits joined with byte 1's
            // top bit, masked to 4 bits. The year offset is byte 1's low 7 bits. Bytes 0x7B, 0x17
            // decode to day 15, month 6, year 2023.
            int day = context[addr] >> 3;
            int month = (((context[addr] << 1) | (context[addr + 1] >> 7)) & 0x0F);
            int year = 2000 + (context[addr + 1] & 0x07F);
            addr += 2;
            int min = context[addr];
            addr++;
            int hour = context[addr];

            // A blank stamp with a zero day or month would make the DateTime constructor throw, so
            // both are raised to 1.
            if (day == 0)
                day = 1;

            if (month == 0)
                month = 1;

            date = new DateTime(year, month, day, hour, min, 0);
            return date;
        }

        /// <summary>
        /// Установить дату и время изготовления устройства
        /// </summary>
        public override void SetDateTimeProductionDevice(DateTime dateTime)
        {
            // Builds the same 4-byte layout that GetDateTimeProductionDevice decodes and writes it
            // as two registers at 259.
            byte[] dateTimeProd = new byte[4];

            int addr = 0;
            // Day goes into the top 5 bits, and the month's upper 3 bits fill the rest of byte 0.
            // The month's lowest bit tops byte 1, above the 7-bit year offset. 15 June 2023 gives
            // 0x78 | 3 = 0x7B and 0 | 23 = 0x17. Only years 2000 to 2127 fit the 7 bits.
            dateTimeProd[addr] = (byte)(dateTime.Day << 3);
            dateTimeProd[addr] &= 0xF8;
            dateTimeProd[addr] |= (byte)(dateTime.Month >> 1);
            addr++;
            dateTimeProd[addr] = (byte)((dateTime.Month & 0x01) << 7);
            dateTimeProd[addr] &= 0x80;
            dateTimeProd[addr] |= (byte)(dateTime.Year - 2000);
            addr++;
            // Minute is placed before hour, the order the reader expects in register 260.
            dateTimeProd[addr] = (byte)dateTime.Minute;
            addr++;
            dateTimeProd[addr] = (byte)dateTime.Hour;

            ushort[] regs = new ushort[2];
            // Convert.GetWord with a buffer and offset joins each byte pair into one register
            // value for the write, the counterpart of the byte-wise decoding on read.
            regs[0] = (ushort)Convert.GetWord(dateTimeProd, 0);
            regs[1] = (ushort)Convert.GetWord(dateTimeProd, 2);

            modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                259, 2, regs);
        }

        /// <summary>
        /// Получить время производства прибора, 
        /// записанное при калибровке в соответствующие регистры ПО
        /// </summary>
        public override DateTime GetDateTimeProductionPO()
        {
            // Reads only register 263, which holds a packed date with no time part.
            byte[] context = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                263, 1);
            if (context == null)
            {
                return new DateTime();
            }

            int addr = 0;
            DateTime dateTime = new DateTime();
            try
            {
                int day = context[addr] >> 3;
                // Unlike the device stamp, this 4-bit month field is stored one lower, so 1 is
                // added and field value 0 means January.
                int month = ((context[addr] << 1 | context[addr + 1] >> 7) & 0x0f) + 1;
                int year = 2000 + (context[addr + 1] & 0x07f);
                // Invalid fields such as day 0 make the constructor throw. The catch then returns
                // the default DateTime, the same value as for no reply.
                dateTime = new DateTime(year, month, day);
            }
            catch (Exception)
            { }
            return dateTime;
        }

        /// <summary>
        /// Получить дату и время устройства
        /// </summary>
        public override DateTime GetDateTime()
        {
            // Reads eight registers from 264, laid out as SynchTime writes them: millisecond,
            // second, minute, hour, day of week, day, month and year. Any reply that is not
            // exactly 16 bytes gives the default DateTime.
            byte[] context = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                264, 8);
            if (context == null || context.Length != 16)
                return new DateTime();

            // Walks backwards from byte 15, two bytes per field with the earlier byte as the high
            // part. So year comes from bytes 14–15 and milliseconds from bytes 0–1.
            int addr = 15, mSec, sec, min, hour, day, month, year, dayW;
            year = (context[addr - 1] << 8) | context[addr];
            addr -= 2;
            month = (context[addr - 1] << 8) | context[addr];
            addr -= 2;
            day = (context[addr - 1] << 8) | context[addr];
            addr -= 2;
            dayW = (context[addr - 1] << 8) | context[addr];
            addr -= 2;
            hour = (context[addr - 1] << 8) | context[addr];
            addr -= 2;
            min = (context[addr - 1] << 8) | context[addr];
            addr -= 2;
            sec = (context[addr - 1] << 8) | context[addr];
            addr -= 2;
            mSec = (context[addr - 1] << 8) | context[addr];

            DateTime date;
            try
            {
                // If the device clock holds values that DateTime rejects, the catch returns the
                // PC's current local time instead.
                date = new DateTime(year, month, day, hour, min, sec, mSec);
            }
            catch
            { date = DateTime.Now; }

            return date;
        }

        #endregion

        #region Режим тестирования
        /// <summary>
        /// Установить значение для тестирования 
        /// указанного номера светодиода (для синхронизации в CLASS)
        /// твердотельного реле
        /// 0 - число от 0 до 16
        /// </summary>
        /// <param name="numBit"></param>
        public override bool SetTestDiods(int numBit)
        {
            ushort addr = 287;

            ushort[] reg = new ushort[1];
            // Register 287 takes a one-hot mask, so numBit 3 writes 0x0008. A numBit of 16 or more
            // no longer fits the ushort and writes 0.
            reg[0] = (ushort)(1 << numBit);

            // Success means any reply came back; the reply content is not inspected.
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                addr, reg.Length, reg) != null;
        }
        #endregion

        #region Уставки
        public override ulong GetUst_Int64(int idUst_)
        {
            ulong res = 0;
            // Reads four registers at the setting's address and joins them into one 64-bit value
            // only when exactly 8 bytes arrive. A shorter reply, like no reply, yields 0.
            ushort addrSetting = Iris120Ust.GetAddrSetting((Iris120IdUst)idUst_);

            byte[] rec01Regs = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                addrSetting, 4);
            if (rec01Regs == null)
                return 0;

            if(rec01Regs.Length == 4*2)
            {
                res = Convert.GetDDWord(rec01Regs, 0);
            }

            return res;
        }

        public override int? GetIsUst(int idUst)
        {
            int res = 0;
            // Reads one register at the setting's address. null means no reply, while a reply of
            // any length other than 2 bytes leaves the result at 0.
            ushort addrSetting = Iris120Ust.GetAddrSetting((Iris120IdUst)idUst);

            byte[] rec01Regs = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                addrSetting, 1);
            if (rec01Regs == null)
                return null;

            if(rec01Regs.Length == 2)
            {
                res = Convert.GetWord(rec01Regs[0], rec01Regs[1]);
            }
            else if(rec01Regs.Length == 2)
            {
                res = Convert.GetDWord(rec01Regs, 0);
            }

            return res;
        }

        public override int[] GetSettingsForService()
        {
            // The array is indexed by setting id, so its length must exceed every id listed in
            // serviceUsts and the three ids handled below.
            int[] res = new int[478];

            for (int i = 0; i < serviceUsts.Count; i++)
            {
                int len = serviceUsts[i].Length;

                // Each block is read in one request, starting at the register of its first id,
                // with one register per listed id.
                ushort addr = Iris120Ust.GetAddrSetting(serviceUsts[i][0]);


                byte[] buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                    addr, len);
                // One missing reply discards what the earlier blocks filled and makes the call
                // return null.
                if (buf == null)
                    return null;

                for (int j = 0; j < buf.Length / 2; j++)
                {
                    // The j-th word of the reply belongs to the j-th id of the block; a shorter
                    // reply leaves the later ids at 0.
                    res[(int)serviceUsts[i][j]] = Convert.GetWord(buf, j * 2);
                }
            }

            // Ids 3, 34 and 42 are read singly through GetUst, which sizes each read from the
            // setting's byteSize, so a 4-byte setting comes back whole. A failed read stores -1 in
            // that slot.
            res[3] = GetUst(3);
            res[34] = GetUst(34);
            res[42] = GetUst(42);

            return res;
        }

        public override int[] GetAosBpSettings()
        {
            // Reads six registers from 1328, where bind and setting values alternate for the 3
            // pairs. The result keeps the device order: res[2*i] is pair i's bind and res[2*i+1]
            // its setting.
            int[] res = new int[MAX_BP_AOS_COUNT*2];

            byte[] buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                1328, res.Length);
            if (buf == null)
                return null;

            for (int j = 0; j < buf.Length / 2; j++)
            {
                res[j] = Convert.GetWord(buf, j * 2);
            }

            return res;
        }

        public override int GetAosTypeBind(int idx)
        {
            // Pair idx's bind register is 1328 + idx*2, so idx 2 reads 1332. The method returns -1
            // for no reply or an empty one.
            ushort addr = (ushort)(1328 + idx*2);
            byte[] buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                addr, 1);
            if (buf == null || buf.Length == 0)
                return -1;

            return Convert.GetWord(buf, 0);
        }

        public override int GetAosTypeSetting(int idx)
        {
            // Each setting register follows its bind register, so idx 2 reads 1333.
            ushort addr = (ushort)(1329 + idx * 2);
            byte[] buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                addr, 1);
            if (buf == null || buf.Length == 0)
                return -1;

            return Convert.GetWord(buf, 0);
        }

        public override bool SetAosTypeBind(int idx, int value)
        {
            // Writes the one bind register of pair idx with a multiple-register write of length 1.
            // Values above 65535 are cut by the ushort cast.
            ushort addr = (ushort)(1328 + idx * 2);
            ushort[] reg = { (ushort)value };

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                addr, 1, reg) != null;
        }

        public override bool SetAosTypeSetting(int idx, int value)
        {
            ushort addr = (ushort)(1329 + idx * 2);
            ushort[] reg = { (ushort)value };

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                addr, 1, reg) != null;
        }

        public override int[] GetAosValues()
        {
            // Three registers from 307 give the three values in order. A missing reply gives null
            // rather than zeros.
            int[] res = new int[3];

            byte[] buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                307, 3);

            if (buf == null)
                return null;

            for (int i = 0; i < buf.Length / 2; i++)
            {
                res[i] = Convert.GetWord(buf, i * 2);
            }
            return res;
        }

        /// <summary>
        /// Только общие уставки нужны именно эти уставки
        /// </summary>
        public override int[] GetSettings()
        {
            // Fills the 476-entry array, indexed by setting id, block by block. Any block that
            // fails to read makes the whole call return null, except the last register read below.
            int[] res = new int[476];

            //общая конфигурация
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_0x0300_0x030E, ref res)) return null;

            //IP-адрес ESP32
            byte[] buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                783, 2);
            if (buf == null)
                return null;
            // Registers 783–784 hold the ESP32 IP as one 32-bit value, stored under slot 16;
            // SetSettings writes slot 16 back to 783.
            res[16] = Convert.GetDWord(buf, 0);

            // Each LoadSettings call is a single read that covers one id array's run of
            // consecutive registers, so splitting or merging arrays changes the requests sent.
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_0x0311_0x0328, ref res)) return null;

            //IP адрес шлюза
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_0x0311_0x03281, ref res)) return null;

            //маска подсети
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_0x0311_0x03282, ref res)) return null;

            //особенная конфигурация
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_0x0330_0x0338, ref res)) return null;
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_0x0330_0x03381, ref res)) return null;
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_0x033C_0x0344, ref res)) return null;
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_0x0345_0x034D, ref res)) return null;

            //IP DNS
            buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
              853, 2);
            if (buf == null)
                return null;
            // The DNS pair at 853 lands in slot 128, the slot SetSettings writes back to 853.
            res[128] = Convert.GetDWord(buf, 0);

            if (!LoadSettings(Iris120Ust.s_pSETTINGS_0x0357_, ref res)) return null;

            //Настройка уровней отображения уставок//
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_0x0500_0x051f, ref res)) return null;
            //Конфигурация РО
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_0x0370_0x037F, ref res)) return null;
            //только труба, обработка на экране
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_PO_OSC, ref res)) return null;

            if (!LoadSettings(Iris120Ust.s_pSETTINGS_0x03B0_0x03BD, ref res)) return null;

            if (!LoadSettings(Iris120Ust.s_pSETTINGS_0x03D0_0x03D4, ref res)) return null;

            //конфигурация БП
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_0x03A0_0x03A31, ref res, 1)) return null;
            // The two BP blocks pass lenWord 1 explicitly, one register per id, the same as the
            // default. The duration blocks that follow use lenWord 2, so LoadSettings reads two
            // registers per id and stores each pair as one 32-bit value.
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_0x03A0_0x03A32, ref res, 1)) return null;

            //длительности основные
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_PO_DWORDLEN, ref res, 2)) return null;
            //длительности для ДОС
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_PO_DOS_DWORDLEN, ref res, 2)) return null;
            //длительности для ДО с отдельной матрицей
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_PO_DO_MAT_DWORDS, ref res, 2)) return null;
            //специальные длительности
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_380_38E_PO_OSC_DI_RESET, ref res, 2)) return null;

            if (!LoadSettings(Iris120Ust.s_pSETTINGS_INDICATION_MODULE, ref res)) return null;
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_USER_VIEW_0x0540_0x0547, ref res)) return null;
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_101_0x0520_0x052B, ref res)) return null;
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_AOS_0x0530, ref res)) return null;

            // The ETH104, F_USTS and DNAMES blocks are also read as 32-bit values per id, and
            // SetSettings sends them back through SetSettingsDwords.
            if (!LoadSettings(Iris120Ust.s_pSETTINGS_ETH104, ref res, 2)) return null;

            if (!LoadSettings(Iris120Ust.s_pSETTINGS_PO_F_USTS, ref res, 2)) return null;

            if (!LoadSettings(Iris120Ust.s_pSETTINGS_DNAMES, ref res, 2)) return null;

            //BP Output AOS settings
            buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                1339, 1);
            // Register 1339 is optional. A missing reply leaves slot 388 at 0, and the collected
            // settings are still returned.
            if (buf != null)
                res[388] = Convert.GetWord(buf, 0);

            return res;
        }

        public override int[] GetVoltageColors()
        {
            int[] res = new int[Iris120Ust.s_pSETTINGS_0x033C_0x0344.Length];

            ushort addrSetting = Iris120Ust.GetAddrSetting(Iris120Ust.s_pSETTINGS_0x033C_0x0344[0]);
            // Reads the voltage-colour block in one request, one register per id. Unlike
            // GetSettings, a failed read returns an all-zero array rather than null.
            byte[] rec01Regs = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                addrSetting, Iris120Ust.s_pSETTINGS_0x033C_0x0344.Length);

            if (rec01Regs != null)
            {
                for (int i = 0; i < rec01Regs.Length / 2; i++)
                {
                    res[i] = Convert.GetWord(rec01Regs, i*2);
                }
            }
            return res;
        }

        public override int[] GetUstsCons(object objIdUst)
        {
            // The object must be an Iris120IdUst array, or the cast throws. The other overload
            // does the same work on a typed array.
            Iris120IdUst[] idUst = (Iris120IdUst[])objIdUst;
            int[] res = new int[idUst.Length];
            ushort addr = Iris120Ust.GetAddrSetting(idUst[0]);
            SettingsNew[] settings = Iris120Ust.GetSettings();
            int len = idUst.Length;

            //считем длину регистров
            for (int i = 0; i < idUst.Length; i++)
            {
                // The number of registers needed is one per id, plus one more for each 4-byte
                // setting. Dummy ids and ids with no setting still take one register because they
                // sit inside the block.
                if(idUst[i] != Iris120IdUst.IRIS120_ID_SET_dummy && settings[(int)idUst[i]] != null && settings[(int)idUst[i]].byteSize == 4)
                    len++;
            }

            byte[] buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                addr, len);
            if (buf == null)
                return null;

            int addrBuf = 0;
            // addrBuf walks the reply in registers. A dummy or unknown id skips one register and
            // leaves 0; a 4-byte setting takes two registers as a 32-bit value; others take one.
            // For ids [A (2 bytes), B (4 bytes), dummy] the read is 4 registers: A comes from
            // bytes 0–1 and B from bytes 2–5.
            for (int j = 0; j < idUst.Length; j++)
            {
                if(idUst[j] == Iris120IdUst.IRIS120_ID_SET_dummy || settings[(int)idUst[j]] == null)
                {
                    addrBuf++;
                }
                else if(settings[(int)idUst[j]].byteSize == 4)
                {
                    res[j] = Convert.GetDWord(buf, addrBuf * 2);
                    addrBuf += 2;
                }
                else
                {
                    res[j] = Convert.GetWord(buf[addrBuf * 2], buf[addrBuf * 2 + 1]);
                    addrBuf++;
                }
            }

            return res;
        }

        public override int[] GetUstsCons(Iris120IdUst[] idUst)
        {
            // Typed twin of the object overload. Only idUst[0]'s address is used, so the ids must
            // run in register order from it.
            int[] res = new int[idUst.Length];
            ushort addr = Iris120Ust.GetAddrSetting(idUst[0]);
            SettingsNew[] settings = Iris120Ust.GetSettings();
            int len = idUst.Length;

            //считем длину регистров
            for (int i = 0; i < idUst.Length; i++)
            {
                if (idUst[i] != Iris120IdUst.IRIS120_ID_SET_dummy && settings[(int)idUst[i]] != null && settings[(int)idUst[i]].byteSize == 4)
                    len++;
            }

            byte[] buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                addr, len);
            if (buf == null)
                return null;

            int addrBuf = 0;
            for (int j = 0; j < idUst.Length; j++)
            {
                if (idUst[j] == Iris120IdUst.IRIS120_ID_SET_dummy || settings[(int)idUst[j]] == null)
                {
                    addrBuf++;
                }
                else if (settings[(int)idUst[j]].byteSize == 4)
                {
                    res[j] = Convert.GetDWord(buf, addrBuf * 2);
                    addrBuf += 2;
                }
                else
                {
                    res[j] = Convert.GetWord(buf[addrBuf * 2], buf[addrBuf * 2 + 1]);
                    addrBuf++;
                }
            }

            return res;
        }
        /// <summary>
        /// Writes the settings array back block by block in a fixed order. A failed write before
        /// ETH104 returns false at once, and blocks already sent stay applied on the device. When
        /// isAccessSettings is true, the first block is cut to its last two registers, the RO block
        /// loses its last two, and the 0x03B0 block is skipped.
        /// </summary>
        public override bool SetSettings(int[] data, bool isAccessSettings = true, MMBaseDevice.ACCESS_LEVEL acl = MMBaseDevice.ACCESS_LEVEL.ACL_1_WRITE)
        {
            int addr = 0;

            //route/udp/activate
            if (!isAccessSettings)
            {
                // Without the access flag, the whole first block is written at 768, with values
                // taken from the array slots its ids name.
                int regsCount = Iris120Ust.s_pSETTINGS_0x0300_0x030E.Length;
                ushort[] regs0 = new ushort[regsCount];
                for (int i = 0; i < regs0.Length; i++)
                {
                    regs0[i] = (ushort)data[(int)Iris120Ust.s_pSETTINGS_0x0300_0x030E[i]];
                }

                if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                        768, regsCount, regs0) == null)
                    return false;
                addr += regsCount;
            }
            else
            {
                // With the access flag, only the last two registers of the first block are
                // written. For a block of n registers these are 768 + n − 2 and 768 + n − 1.
                int dbgRegsCount = 2;
                int nameRegsCount = Iris120Ust.s_pSETTINGS_0x0300_0x030E.Length - dbgRegsCount;
                ushort[] regsNames = new ushort[dbgRegsCount];
                for (int i = 0; i < regsNames.Length; i++)
                {
                    regsNames[i] = (ushort)data[(int)Iris120Ust.s_pSETTINGS_0x0300_0x030E[nameRegsCount + i]];
                }

                if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                        (ushort)(768 + nameRegsCount), dbgRegsCount, regsNames) == null)
                    return false;
                addr += Iris120Ust.s_pSETTINGS_0x0300_0x030E.Length;
            }

            //route/udp/distrib
            ushort[] reg = new ushort[1];
            // Register 772 is written from slot 4 in both modes, so it is set even when the access
            // flag skips most of the first block.
            reg[0] = (ushort)data[4];

            if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                    772, 1, reg) == null)
                return false;

            //IP адрес ESP32
            ushort[] regVal = Convert.GetWords(data[16]);

            // Slot 16 goes back as two registers to 783, the pair that GetSettings reads into the
            // same slot.
            if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                    783, 2, regVal) == null)
                return false;
            addr++;

            // Blocks from here go through the private SetSettings: one register per id, in one
            // request from the first id's address.
            if (!SetSettings(Iris120Ust.s_pSETTINGS_0x0311_0x0328_part1, data))
                return false;

            //IP адрес шлюза
            if (!SetSettings(Iris120Ust.s_pSETTINGS_0x0311_0x0328_part2, data))
                return false;

            if (!SetSettings(Iris120Ust.s_pSETTINGS_0x0311_0x03281, data))
                return false;

            //маска подсети
            if (!SetSettings(Iris120Ust.s_pSETTINGS_0x0311_0x03282, data))
                return false;

            if (!SetSettings(Iris120Ust.s_pSETTINGS_0x0330_0x0338, data))
                return false;

            if (!SetSettings(Iris120Ust.s_pSETTINGS_0x0330_0x03381, data))
                return false;

            if (!SetSettings(Iris120Ust.s_pSETTINGS_0x033C_0x0344, data))
                return false;

            if (!SetSettings(Iris120Ust.s_pSETTINGS_0x0345_0x034D, data))
                return false;

            //IP DNS
            ushort[] dns = Convert.GetWords(data[128]);

            // Slot 128 is written as two registers at 853, mirroring the read in GetSettings.
            if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                    853, 2, dns) == null)
                return false;


            if (!SetSettings(Iris120Ust.s_pSETTINGS_0x0357_, data))
                return false;

            //Настройка уровней отображения уставок//
            //видимость всех уставок устройства
            if (!SetSettings(Iris120Ust.s_pSETTINGS_0x0500_0x051f, data))
                return false;

            //РО
            if (!isAccessSettings)
            {
                if (!SetSettings(Iris120Ust.s_pSETTINGS_0x0370_0x037F, data))
                    return false;
            }
            else
            {
                int nameCount0 = 2;
                // With the access flag, the RO block drops its last two registers and the rest go
                // to 880; dummy ids send 0.
                int regsCount0 = Iris120Ust.s_pSETTINGS_0x0370_0x037F.Length - nameCount0;
                ushort[] regs = new ushort[regsCount0];
                for (int i = 0; i < regs.Length; i++)
                {
                    if (Iris120Ust.s_pSETTINGS_0x0370_0x037F[i] != Iris120IdUst.IRIS120_ID_SET_dummy)
                        regs[i] = (ushort)data[(int)Iris120Ust.s_pSETTINGS_0x0370_0x037F[i]];
                    else
                        regs[i] = 0;
                }

                if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                        880, regsCount0, regs) == null)
                    return false;
                addr += regsCount0;
            }

            //ушорт1119 осцилограф
            SettingsNew setting = Iris120Ust.GetSetting(Iris120IdUst.IRIS120_ID_SET_PO_OSCmat);

            // Slot 32 is written as a 32-bit pair at the register that Iris120Ust gives for
            // IRIS120_ID_SET_PO_OSCmat.
            ushort[] regs1 = Convert.GetWords(data[32]);

            if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                    setting.AddrMb, 2, regs1) == null)
                return false;
            addr++;

            bool isSet = true;

            if (!SetSettings(Iris120Ust.s_pSETTINGS_PO_OSC, data))
                return false;

            // The 0x03B0 block is written only when the access flag is off.
            if(!isAccessSettings)
            {
                int regsCount1 = Iris120Ust.s_pSETTINGS_0x03B0_0x03BD.Length;
                if (!SetSettings(Iris120Ust.s_pSETTINGS_0x03B0_0x03BD, data))
                    return false;
            }

            // SetSettingsDwords sends two registers per id, splitting each slot's value into a
            // 32-bit pair.
            if (!SetSettingsDwords(Iris120Ust.s_pSETTINGS_0x03D0_0x03D4, data))
                return false;

            //редактирование БП
            if (!SetSettings(Iris120Ust.s_pSETTINGS_0x03A0_0x03A31, data))
                return false;

            //флажки выходов БП
            if (!SetSettings(Iris120Ust.s_pSETTINGS_0x03A0_0x03A32, data))
                return false;

            //длительности основные
            if (!SetSettingsDwords(Iris120Ust.s_pSETTINGS_PO_DWORDLEN, data))
                return false;

            //длительности для ДОС
            if (!SetSettingsDwords(Iris120Ust.s_pSETTINGS_PO_DOS_DWORDLEN, data))
                return false;

            //длительности для ДО с отдельной матрицей
            if (!SetSettingsDwords(Iris120Ust.s_pSETTINGS_PO_DO_MAT_DWORDS, data))
                return false;

            //специальные длительности
            if (!SetSettingsDwords(Iris120Ust.s_pSETTINGS_380_38E_PO_OSC_DI_RESET, data))
                return false;

            //модуль индикации
            if (!SetSettings(Iris120Ust.s_pSETTINGS_INDICATION_MODULE, data))
                return false;

            //видимость уставки пользователю
            if (!SetSettings(Iris120Ust.s_pSETTINGS_USER_VIEW_0x0540_0x0547, data))
                return false;

            //МЭК 61850
            if (!SetSettings(Iris120Ust.s_pSETTINGS_101_0x0520_0x052B, data))
                return false;

            //АОС
            if (!SetSettings(Iris120Ust.s_pSETTINGS_AOS_0x0530, data))
                return false;

            //БЛ Ethernet1 + 0
            //ethernat1 включен
            if (!SetSettingsDwords(Iris120Ust.s_pSETTINGS_ETH104, data))
                isSet = false;
            //Длительность мигания 
            if (!SetSettings(new Iris120IdUst[] { Iris120IdUst.IRIS120_ID_SET_BTN_DELTA }, data))
                isSet = false;

            // As with ETH104 and BTN_DELTA above, a failure here only clears isSet, so the later
            // blocks are still sent.
            if (!SetSettingsDwords(Iris120Ust.s_pSETTINGS_PO_F_USTS, data))
                isSet = false;

            if (!SetSettingsDwords(Iris120Ust.s_pSETTINGS_DNAMES, data))
                isSet = false;

            // true means every block was acknowledged. false on this line means all blocks before
            // ETH104 went through and at least one of the last four did not.
            return isSet;
        }

        /// <summary>
        /// Builds one register per id from data[id] and writes them in one request at the first
        /// id's address, so the ids must be consecutive registers. Dummy ids and ids past the end
        /// of data send 0. Values are cut to 16 bits, so 70000 goes out as 4464.
        /// </summary>
        private bool SetSettings(Iris120IdUst[] idUsts, int[] data)
        {
            int len = idUsts.Length;
            ushort[] reg = new ushort[len];
            for (int i = 0; i < reg.Length; i++)
            {
                if(idUsts[i] != Iris120IdUst.IRIS120_ID_SET_dummy && (int)idUsts[i] < data.Length)
                {
                    reg[i] = (ushort)data[(int)idUsts[i]];
                }
                else
                {
                    reg[i] = 0;
                }
            }

            ushort addr = Iris120Ust.GetAddrSetting(idUsts[0]);

            if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                addr, len, reg) == null)
                return false;

            return true;
        }

        /// <summary>
        /// Works like SetSettings but with two registers per id: Convert.GetWords splits each
        /// data[id] into a pair at positions 2i and 2i+1, and dummy ids send two zeros. Any
        /// exception, such as an id past the end of data, gives false instead of propagating.
        /// </summary>
        private bool SetSettingsDwords(Iris120IdUst[] idUsts, int[] data)
        {
            try
            {
                int len = idUsts.Length * 2;
                ushort[] reg = new ushort[len];
                for (int i = 0; i < idUsts.Length; i++)
                {
                    if (idUsts[i] != Iris120IdUst.IRIS120_ID_SET_dummy)
                    {
                        ushort[] ib = Convert.GetWords(data[(int)idUsts[i]]);
                        reg[i * 2] = ib[0];
                        reg[i * 2 + 1] = ib[1];
                    }
                    else
                    {
                        reg[i * 2] = 0;
                        reg[i * 2 + 1] = 0;
                    }
                }
                ushort addr = Iris120Ust.GetAddrSetting(idUsts[0]);

                if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                    addr, len, reg) == null)
                    return false;
            }
            catch (Exception) { return false; }

            return true;
        }

        /// <summary>
        /// Writes values as consecutive 32-bit pairs from the address of idUsts[0]. The later ids
        /// only set the count, so they must be the settings that follow it in register order. If
        /// the two arrays differ in length, the method returns false and sends nothing.
        /// </summary>
        public override bool SetMultipleSettingsDWords(int[] idUsts, int[] values)
        {
            try
            {
                if (idUsts.Length != values.Length) return false;
                int len = idUsts.Length * 2;
                ushort[] reg = new ushort[len];
                for (int i = 0; i < idUsts.Length; i++)
                {
                    {
                        ushort[] ib = Convert.GetWords(values[i]);
                        reg[i * 2] = ib[0];
                        reg[i * 2 + 1] = ib[1];
                    }
                }
                ushort addr = Iris120Ust.GetAddrSetting((Iris120IdUst)idUsts[0]);

                if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                    addr, len, reg) == null)
                    return false;
            }
            catch (Exception) { return false; }

            return true;
        }

        /// <summary>
        /// Variant that writes exactly count registers from the first id's address, taking data[id]
        /// for the first count ids. idUsts needs at least count entries.
        /// </summary>
        private bool SetSettings1(Iris120IdUst[] idUsts, int[] data, int count)
        {
            int len = count;
            ushort[] reg = new ushort[len];
            for (int i = 0; i < reg.Length; i++)
            {
                if (idUsts[i] != Iris120IdUst.IRIS120_ID_SET_dummy)
                {
                    reg[i] = (ushort)data[(int)idUsts[i]];
                }
                else
                {
                    reg[i] = 0;
                }
            }

            ushort addr = Iris120Ust.GetAddrSetting(idUsts[0]);

            if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                addr, len, reg) == null)
                return false;

            return true;
        }


        /// <summary>
        /// Загрузить значения уставок с ПО
        /// </summary>
        private bool LoadSettings(Iris120IdUst[] idUsts, ref int[] res, int lenWord = 1)
        {
            // Reads len × lenWord registers from the first id's address and stores each id's value
            // in res[id]. Dummy ids use up their space in the reply but are not stored.
            int len = idUsts.Length;
            ushort addr = Iris120Ust.GetAddrSetting(idUsts[0]);

            // A block that starts with IRIS120_ID_SET_btname0 is always read as two registers per
            // id, whatever lenWord the caller passed.
            if (idUsts[0] == Iris120IdUst.IRIS120_ID_SET_btname0)
                lenWord = 2;

            byte[] buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                addr, len * lenWord);
            if (buf == null)
                return false;

            // The loop count comes from the reply length, so a short reply fills only the first
            // ids. With 3 ids and lenWord 2, 6 registers are read, and the values come from byte
            // offsets 0, 4 and 8.
            for (int j = 0; j < buf.Length / 2 / lenWord; j++)
            {
                int resVar;
                if (lenWord != 1)
                    resVar = Convert.GetDWord(buf, (int)(j * 2 * lenWord));
                else
                    resVar = (int)Convert.GetWord(buf, (int)(j * 2 * lenWord));

                if (idUsts[j] != Iris120IdUst.IRIS120_ID_SET_dummy)
                {
                    res[(int)idUsts[j]] = lenWord == 1 ? (int)Convert.GetWord(buf, (int)(j * 2 * lenWord)) : Convert.GetDWord(buf, (int)(j * 2 * lenWord));
                }
            }

            return true;
        }

        /// <summary>
        /// Public entry to LoadSettings for callers outside the class. It returns false only when
        /// the read gets no reply.
        /// </summary>
        public bool GetSettingsArray(Iris120IdUst[] idUsts, ref int[] res, int lenWord = 1)
        {
            return LoadSettings(idUsts, ref res, lenWord);
        }

        public override int[] GetMaximetersSetting()
        {
            // Slot 0 holds the OSCmatDi setting. Slots 1–5 hold the five 32-bit values from
            // MAX_reset onwards, which are read as 10 registers.
            int[] res = new int[6];
            ushort addr = Iris120Ust.GetAddrSetting(Iris120IdUst.IRIS120_ID_SET_OSCmatDi);

            byte[] buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                addr, 2);
            if (buf == null)
            {
                // On a missing reply a 1-element array is returned instead of null, so callers
                // must check the length. A reply of unexpected size leaves the affected slots at
                // 0.
                res = new int[1];
                return res;
            }

            if(buf.Length == 2*2)
            {
                res[0] = Convert.GetDWord(buf, 0);
            }

            //максиметры
            addr = Iris120Ust.GetAddrSetting(Iris120IdUst.IRIS120_ID_SET_MAX_reset);

            buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                addr, 5 * 2);
            if (buf == null)
            {
                res = new int[1];
                return res;
            }

            if (buf.Length == 5 * 2 * 2)
            {
                for (int i = 0; i < 5; i++)
                {
                    // Value i comes from byte offset i*4, two registers each, filling slots 1 to
                    // 5.
                    res[i + 1] = Convert.GetDWord(buf, (int)(i * 2 * 2));
                }
            }

            return res;
        }

        /// <summary>
        /// Reads a few settings through SendRequestToPort with the given port and Modbus address.
        /// The returned 476-slot array, indexed by setting id, fills only slots 13, 16, 279,
        /// 299–301 and the slots of the 0x0311 block; all others stay 0. Any missing reply returns
        /// null.
        /// </summary>
        public override int[] GetFastSettings(ref ITransport serialPort, uint addrMb)
        {
            int[] res = new int[476];

            // Long ESP32 IP addr
            byte[] buf = modbusTransport.SendRequestToPort(ref serialPort, addrMb,
                MB_Functions.MB_READ_HOLDING_REGISTERS,
                783, 2, null);
            if (buf == null)
                return null;
            res[16] = Convert.GetDWord(buf, 0);

            // Settings. !!!Temporary uses one variable!!!
            buf = modbusTransport.SendRequestToPort(ref serialPort, addrMb,
                MB_Functions.MB_READ_HOLDING_REGISTERS,
                1344, 1, null);
            if (buf == null)
                return null;
            // Register 1344 goes into slot 279.
            res[279] = (int)Convert.GetWord(buf, 0);

            // Active ethernet port
            buf = modbusTransport.SendRequestToPort(ref serialPort, addrMb,
                MB_Functions.MB_READ_HOLDING_REGISTERS,
                781, 1, null);
            if (buf == null)
                return null;
            // Register 781 goes into slot 13.
            res[13] = (int)Convert.GetWord(buf, 0);

            // External IP, subnet ip, gateway ip
            int regsCnt = Iris120Ust.s_pSETTINGS_0x0311_0x0328.Length;
            buf = modbusTransport.SendRequestToPort(ref serialPort, addrMb,
                MB_Functions.MB_READ_HOLDING_REGISTERS,
                785, regsCnt, null);
            if (buf == null)
                return null;
            // The 0x0311 block is read from 785 in one request. Each word goes to its id's slot,
            // and ids at or above 476 are skipped so the array bound holds.
            for (int i = 0; i < buf.Length / 2; i++)
                if ((int)Iris120Ust.s_pSETTINGS_0x0311_0x0328[i] < 476)
                    res[(int)Iris120Ust.s_pSETTINGS_0x0311_0x0328[i]] = (int)Convert.GetWord(buf, i * 2);

            buf = modbusTransport.SendRequestToPort(ref serialPort, addrMb,
                MB_Functions.MB_READ_HOLDING_REGISTERS,
                976, 6, null);
            if (buf == null || buf.Length < 6 * 2)
                return null;
            // Six registers from 976, the same registers SetBluetothName writes, become three
            // 32-bit values in slots 299–301. The reply must be at least 12 bytes.
            res[299] = Convert.GetDWord(buf, 0);
            res[300] = Convert.GetDWord(buf, 4);
            res[301] = Convert.GetDWord(buf, 8);

            return res;
        }

        /// <summary>
        /// Checks the cos pairs, then writes one setting's value at its register, using one or two
        /// registers as its byteSize says.
        /// </summary>
        public override bool SetUst(int idUstt, int val)
        {
            ushort[] reg;
            ushort addr;
            int len;
            byte[] buf;

            //только union 1 в 1 поэтому без проверки
            Iris120IdUst idUst = (Iris120IdUst)idUstt;
            switch (idUst)
            {
                // For these lower-bound ids, the new value may not exceed the setting one id
                // above, read live from the device. This relies on each pair being adjacent in the
                // enum. If that read fails, GetUst returns −1 and any non-negative value is
                // refused.
                case Iris120IdUst.IRIS120_ID_SET_OSC_cosFi:
                case Iris120IdUst.IRIS120_ID_SET_DO_cosFi:
                case Iris120IdUst.IRIS120_ID_SET_DO_1_cosFi:
                case Iris120IdUst.IRIS120_ID_SET_DO_2_cosFi:
                case Iris120IdUst.IRIS120_ID_SET_DO_3_cosFi:
                    int ust = val;
                    int ustV = GetUst((int)idUst + 1);
                    if (ust > ustV)
                        return false;
                    break;
                // For the upper-bound ids, the stored value one id below must not exceed the new
                // value. A failed read gives −1, which never blocks the write.
                case Iris120IdUst.IRIS120_ID_SET_OSC_cosFi_v:
                case Iris120IdUst.IRIS120_ID_SET_DO_cosFi_v:
                case Iris120IdUst.IRIS120_ID_SET_DO_1_cosFi_v:
                case Iris120IdUst.IRIS120_ID_SET_DO_2_cosFi_v:
                case Iris120IdUst.IRIS120_ID_SET_DO_3_cosFi_v:
                    int ustS = GetUst((int)idUst - 1);
                    int v = val;
                    if (ustS > v)
                        return false;
                    break;
                default:
                    break;
            }
            // Convert.GetDWord(int) yields the register words, and len = byteSize / 2 decides how
            // many are sent: 1 for a 2-byte setting, 2 for a 4-byte one.
            reg = Convert.GetDWord(val);
            addr = Iris120Ust.GetAddrSetting(idUst);
            //длина = байт/2
            len = (int)(Iris120Ust.GetSetting(idUstt).byteSize / 2);

            buf = modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                addr, len, reg);
            // A reply whose first three bytes are 0xFF, 0xFF, 0x80 counts as a refusal and gives
            // false; any other reply means success.
            if (buf != null && buf.Length >= 3 && buf[0] == 0xFF && buf[1] == 0xFF && buf[2] == 0x80)
                return false;
            return buf != null;
        }

        /// <summary>
        /// Text values are not supported for this device; the call always returns false without
        /// sending anything.
        /// </summary>
        public override bool SetUst(int idUstt, string val)
        {
            return false;
        }

        /// <summary>
        /// Register 546 holds the firmware slot; −1 signals no reply.
        /// </summary>
        public override int GetFirmWareSlot()
        {
            ushort addrSetting = 546;
            byte[] rec01Regs = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                addrSetting, 1);
            if (rec01Regs == null)
                return -1;


            return Convert.GetWord(rec01Regs, 0);
        }

        /// <summary>
        /// Encodes the name with the system default encoding into 12 bytes: longer names are cut
        /// and shorter ones are padded with zeros. The result is written as six registers at 976.
        /// </summary>
        public override bool SetBluetothName(String val)
        {
            byte[] buf = new byte[12];
            byte[] nameBytes = System.Text.Encoding.Default.GetBytes(val);
            Array.Copy(nameBytes, buf, Math.Min(buf.Length, nameBytes.Length));

            ushort[] reg = new ushort[6];
            // Each register gets its two bytes in swapped order, with the odd-index byte passed
            // first. For the name "AB", register 0 is built from ('B', 'A').
            reg[0] = (ushort)Convert.GetWord(buf[1], buf[0]);
            reg[1] = (ushort)Convert.GetWord(buf[3], buf[2]);
            reg[2] = (ushort)Convert.GetWord(buf[5], buf[4]);
            reg[3] = (ushort)Convert.GetWord(buf[7], buf[6]);
            reg[4] = (ushort)Convert.GetWord(buf[9], buf[8]);
            reg[5] = (ushort)Convert.GetWord(buf[11], buf[10]);

            ushort addr = 976;
            buf = modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                addr, reg.Length, reg);
            if (buf != null && buf.Length >= 3 && buf[0] == 0xFF && buf[1] == 0xFF && buf[2] == 0x80)
                return false;
            return buf != null;
        }

        #endregion

        /// <summary>
        /// Разрешить чтение всех уставок и измерительных величин.
        /// Режим работы действует до перезагрузки
        /// </summary>
        public override bool SetAccessAll(bool isSpec = false)
        {
            ushort[] reg = new ushort[1];
            // Writes 0x80F7 to register 0x012A. With isSpec the request goes through
            // SendRequestAddr249 with the extra arguments 1000 and 3 instead of the plain
            // SendRequest.
            reg[0] = 0x80F7;
            if(isSpec)
            {
                modbusTransport.SendRequestAddr249(
                MB_Functions.MB_WRITE_SINGLE_REGISTER,
                0x012A, reg.Length, reg, 1000, 3);
            }
            else
            {
                modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                0x012A, reg.Length, reg);
            }

            // Returns true whatever the reply, so this result does not confirm the mode change.
            return true;
        }

        public override byte? GetAccess()
        {
            byte[] res = null;
            // Register 297 is tried at most twice before the method gives up with null.
            for (int i = 0; i < 2 && res == null; i++)
            {
                res = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                    297, 1);
            }
            if (res == null)
                return null;

            // Only the second byte of the 2-byte reply is returned.
            return res[1];
        }

        /// <summary>
        /// Запанировать обновление прошивки на основной модуль при следующем запуске.
        /// </summary>
        public override bool UpdatePOStm()
        {
            // Writes command code 21 to register 1. The reply is ignored and true is returned.
            ushort[] reg = { 21 };
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                1,
                reg.Length,
                reg);
            return true;
        }

        /// <summary>
        /// Запанировать обновление прошивки на шлюз.
        /// </summary>
        public override bool UpdatePOEsp()
        {
            // Writes code 5, the same code that ReloadRequest and RestartDevice send. The reply is
            // ignored.
            ushort[] reg = { 5 };
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                1,
                reg.Length,
                reg);
            return true;
        }

        /// <summary>
        /// Writes code 5 to register 1, the same request as UpdatePOEsp and RestartDevice, and
        /// reports true whatever the reply.
        /// </summary>
        public override bool ReloadRequest()
        {
            ushort[] reg = { 5 };
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                1,
                reg.Length,
                reg);
            return true;
        }

        /// <summary>
        /// Синхронизировать время.
        /// </summary>
        public override bool SynchTime(DateTime dateTime, TimeZoneInfo timeZone)
        {
            // Writes nine registers from 264: the eight clock fields that GetDateTime reads,
            // followed by the UTC offset.
            ushort dateSetReg = 264;
            ushort[] reg = new ushort[9];

            int addr = 0;
            reg[addr++] = (ushort)dateTime.Millisecond;
            reg[addr++] = (ushort)dateTime.Second;
            reg[addr++] = (ushort)dateTime.Minute;
            reg[addr++] = (ushort)dateTime.Hour;
            // DayOfWeek counts Sunday as 0, so the device gets 1 for Sunday through 7 for
            // Saturday.
            reg[addr++] = (ushort)((int)dateTime.DayOfWeek + 1);
            reg[addr++] = (ushort)dateTime.Day;
            reg[addr++] = (ushort)dateTime.Month;
            reg[addr++] = (ushort)dateTime.Year;
            // BaseUtcOffset is the standard offset without daylight saving, sent in whole minutes;
            // UTC+3 gives 180.
            reg[addr++] = (ushort)timeZone.BaseUtcOffset.TotalMinutes;
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                dateSetReg,
                reg.Length,
                reg);
            return true;
        }

        /// <summary>
        /// Returns the raw reply for the nine clock registers that SynchTime writes, or null with
        /// no reply.
        /// </summary>
        public override byte[] ReadTime()
        {
            ushort addrReg = 264;

            return modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                addrReg,
                9);
        }

        /// <summary>
        /// Reads two status registers at 912 and maps 17 of their bits to the result, skipping
        /// status bits 3, 4, 9, 10 and 11.
        /// </summary>
        public override bool[] GetSignalssSelfDiagnostic()
        {
            ushort regAddr = 912;
            /*
            0 - Вычислительный сбой/авария.
            1 - Нарушение доступа к памяти данных/авария.
            2 - Аппаратная неисправность.
            3
            4
            5 - Напряжение питания резервной батареи низкое/сигнал.
            6 - Неисправность интерфейса каналов питания.
            7 - Неисправность интерфейса управления.Сигнало
            8 - Неисправность уставок или данных во флэш памяти/сигнал.
            9
            10
            11
            12
            13 - Температура компонентов ВО вне рабочих диапазонов/сигнал.
            14 - Температура процессора ВО вне рабочего диапазона/сигнал.
            15 - Переполнение буфера осциллограмм/сигнал.
            16 - Срабатывание внешнего устройства по блокировке (если блокировка включена)*/
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                regAddr,
                2);
            if (data == null)
                return null;

            // Result index maps to status bit as follows: 0–2 → 0–2, 3–6 → 5–8, 7–16 → 12–21. So
            // the loop stops after status bit 21.
            bool[] regDataBool = new bool[COUNT_SIGN_DIAG];

            int idxBool = 0;
            int idxStatPart = 0;
            while (idxBool < COUNT_SIGN_DIAG)
            {
                // The byte pair of each register is swapped before testing: byte index 0 becomes
                // 1, 1 becomes 0, 2 becomes 3 and so on. Status bit 13 therefore reads byte 0 with
                // mask 1 << 5.
                int addrBite = idxStatPart / 8;
                addrBite = addrBite % 2 == 1 ? addrBite - 1 : addrBite + 1;

                if (!(
                    idxStatPart == 3 ||
                    idxStatPart == 4 ||
                    idxStatPart == 9 ||
                    idxStatPart == 10 ||
                    idxStatPart == 11))
                {
                    regDataBool[idxBool] = (data[addrBite] & (0x01 << (idxStatPart % 8))) > 0;
                    idxBool++;
                }

                idxStatPart++;
            }

            return regDataBool;
        }

        /// <summary>
        /// Получения состояния дискретных / бинарных входов
        /// </summary>
        public override bool[] GetDI()
        {
            // The 15 inputs fit in one register at 304; bit i of that word is input i.
            bool[] dIs = new bool[COUNT_DI];
            int diAddr = 304;
            int len = (int)Math.Ceiling(((double)COUNT_DI / 16));
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)diAddr, len);
            if (data == null)
                return null;

            int state = Convert.GetWord(data, 0);
            for (int i = 0; i < COUNT_DI; i++)
                dIs[i] = (state & (0x01 << i)) > 0;

            return dIs;
        }

        #region Управление выходами
        /// <summary>
        /// Получить состояни дискретных выходов
        /// </summary>
        public override bool[] GetDO()
        {
            bool[] DOs = new bool[COUNT_DO];
            int addrDO = 305;
            byte[] buffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addrDO, (int)Math.Ceiling(((double)COUNT_DO / 16)));
            if (buffer == null)
                return null;

            // The reply goes through Convert.GetByteModbus before bits are taken byte by byte.
            // GetBOS, by contrast, tests the raw reply bytes.
            buffer = Convert.GetByteModbus(buffer);
            for (int i = 0; i < COUNT_DO; i++)
            {
                int addr = i / 8;
                DOs[i] = (buffer[addr] & (0x01 << (i % 8))) > 0;
            }

            return DOs;
        }

        /// <summary>
        /// Only a true value sends anything: register 305 gets the single bit 1 &lt;&lt; numDo. A
        /// false value leaves the device untouched here.
        /// </summary>
        public override void SetDo(int numDo, bool val)
        {
            int addrUst = 305;
            int regVal = 0;

            if (val)
            {
                regVal = (1 << numDo);

                ushort[] regs = new ushort[1];
                regs[0] = (ushort)regVal;
                modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, (ushort)addrUst, 1, regs);
            }
        }

        /// <summary>
        /// Writes the output's bit to register 306 first. When val is false it then writes the same
        /// bit to 305 through SetDo, so clearing an output takes two writes in this order.
        /// </summary>
        public override void SetDoExt(int numDo, bool val)
        {
            int addrUst = 306;
            ushort[] regs = new ushort[1];
            regs[0] = (ushort)(1 << numDo);
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, (ushort)addrUst, regs.Length, regs);

            if (!val)
                SetDo(numDo, true);
        }

        #endregion

        /// <summary>
        /// Считать запущен ли осциллограф
        /// </summary>
        public override bool GetProcessPuskOscill()
        {
            // Register 0x0200: a nonzero second byte means the oscillograph is running, and no
            // reply reads as not running.
            int regOscillState = 0x0200;
            byte[] res = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)regOscillState, 1);
            if (res == null)
                return false;

            return res[1] != 0;
        }

        /// <summary>
        /// Считать результат запуска прошивки на шлюзе (прошивка не выполнена / выполняется / прошивка на шлюз прошита)
        /// </summary>
        public override int GetResUpdateEsp32()
        {
            // The second byte of register 0x0220 is the gateway update state; −1 means no reply.
            int regState = 0x0220;
            byte[] res = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)regState, 1);
            if (res == null)
                return -1;

            return res[1];
        }

        /// <summary>Считать результат запуска прошивки на О (прошивка не выполнена / выполняется / прошивка на гравитон прошита)</summary>
        public override byte GetResUpdateStm32()
        {
            // Reads the second byte of register 0x4000. 0 comes back both for no reply and for a
            // stored state of 0.
            int reg = 0x4000;
            byte[] res = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)reg, 1);
            if (res == null)
                return 0;

            return res[1];
        }

        /// <summary>
        /// Reads the same register and byte as GetResUpdateStm32.
        /// </summary>
        public override byte GetResUpdateGD()
        {
            int reg = 0x4000;
            byte[] res = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)reg, 1);
            if (res == null)
                return 0;

            return res[1];
        }

        #region Phases

        /// <summary>
        /// Получить состояние пусковых органов и ограничений
        /// </summary>
        public bool[] GetPO(out int cosFiBlock)
        {
            // 84 flags form 4 groups of 21. Slots 0–20 come from registers 320 and 322, and three
            // phase groups follow at slots 21, 42 and 63.
            bool[] pos = new bool[84];
            cosFiBlock = 0;

            int addrROOsc = 320;
            int addrPO = 322;

            byte[] context = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)addrROOsc, 1);
            byte[] context1 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)addrPO, 1);
            if (context == null || context1 == null)
                return null;
            // The two single-register replies are joined into 4 bytes and reordered by
            // Convert.GetByteModbus before the 21 bits are read.
            byte[] inContext = context.Concat(context1).ToArray();

            inContext = Convert.GetByteModbus(inContext);
            for (int i = 0; i < 21; i++)
            {
                int j = i / 8;

                pos[i] = (inContext[j] & (0x01 << (i % 8))) > 0;
            }

            // Reads seven registers from 324. Registers 324–329 carry two per phase, and the last,
            // 330, is the cos-phi block word, which GetCosFiBlockReason reads on its own.
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                324, 7);
            if (data == null)
                return null;
            cosFiBlock = Convert.GetWord(data, data.Length - 2);

            byte[] moduleOutput = Convert.GetByteModbus(data);

            if (inContext == null)
                return null;

            for (int phase = 0; phase < 3; phase++)
            {
                for (int po = 0; po < 21; po++)
                {
                    // Phase p uses bytes p*4 onward of the reordered buffer. For example, phase 1,
                    // flag 10 reads byte 5, bit 2 and lands in pos[31].
                    int notBuff_pos = phase * 4 + po / 8;
                    pos[(phase + 1) * 21 + po] = (moduleOutput[notBuff_pos] & (0x01 << (po % 8))) > 0;
                }
            }
            return pos;
        }

        /// <summary>
        /// Reads register 330 alone; a reply of any length other than 2 bytes gives 0.
        /// </summary>
        public int GetCosFiBlockReason()
        {
            ushort firstPOAddr = 330;
            byte[] buffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                firstPOAddr, 1);
            int res = 0;
            if (buffer != null && buffer.Length == 2)
                res = Convert.GetWord(buffer, 0);
            return res;
        }

        /// <summary>
        /// Получить состояние пусковых органов и ограничений осциллографа
        /// </summary>
        public override bool[] GetPOOsc()
        {
            // Registers 321 and 323 interleave with GetPO's 320/322 pair and hold the
            // oscillograph's 21 flags, read in the same way.
            bool[] pos = new bool[21];
            ushort firstPOAddr = 321;
            ushort secondPOAddr = 323;
            byte[] buffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                firstPOAddr, 1);
            byte[] buffer1 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                secondPOAddr, 1);
            if (buffer == null || buffer1 == null)
                return null;
            byte[] buffer2 = Enumerable.ToArray(Enumerable.Concat(buffer, buffer1));

            buffer2 = Convert.GetByteModbus(buffer2);
            for (int i = 0; i < 21; i++)
            {
                int j = i / 8;
                pos[i] = (buffer2[j] & (0x01 << (i % 8))) > 0;
            }
            return pos;
        }

        /// <summary>
        /// Получить состояние флагов пусковых органов и ограничений
        /// </summary>
        public override bool[] GetFlagOscPO()
        {
            bool[] flags = new bool[21];
            int addr = 896;

            // Two registers from 896 cover the 21 flags; bit i of the reordered bytes is flag i.
            byte[] buffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, (int)Math.Ceiling((double)21 / 16));
            buffer = Convert.GetByteModbus(buffer);
            if (buffer == null)
                return null;

            for (int i = 0; i < 21; i++)
            {
                int j = i / 8;

                flags[i] = (buffer[j] & (0x01 << (i % 8))) > 0;
            }

            return flags;
        }
        /// <summary>
        /// Returns the raw two-register reply that SetOscPoFlags uses for its read-modify-write.
        /// </summary>
        public override byte[] GetMaskFlagOscPO()
        {
            bool[] flags = new bool[21];
            int addr = 896;
            byte[] buffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, (int)Math.Ceiling((double)21 / 16));
            if (buffer == null)
                return null;
            return buffer;
        }

        /// <summary>
        /// Получить состояние флагов пусковых органов и ограничений БО
        /// </summary>
        public override bool[] GetFlagPO()
        {
            // Same layout as GetFlagOscPO, but at register 900.
            bool[] flags = new bool[21];
            int addr = 900;
            byte[] buffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, (int)Math.Ceiling((double)21 / 16));
            buffer = Convert.GetByteModbus(buffer);
            if (buffer == null)
                return null;

            for (int i = 0; i < 21; i++)
            {
                int j = i / 8;

                flags[i] = (buffer[j] & (0x01 << (i % 8))) > 0;
            }

            return flags;
        }
        /// <summary>
        /// Raw reply of registers 900–901, used by SetPoFlags.
        /// </summary>
        public override byte[] GetMaskFlagPO()
        {
            bool[] flags = new bool[21];
            int addr = 900;
            byte[] buffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, (int)Math.Ceiling((double)21 / 16));
            if (buffer == null)
                return null;
            return buffer;
        }

        /// <summary>
        /// Установить значение флага пускового органа
        /// </summary>
        public override void SetPoFlag(int numDo, bool val)
        {
            int addrUst = 900;
            // Only the register that holds the flag is written: flags 16 and up are in the next one.
            double opi = Math.Floor((double)(numDo / 16));
            ushort[] regVal = new ushort[1];

            // The value holds only this flag's bit, or 0 when val is false, and the register's
            // other bits go out as 0. numDo 18 writes 1 << 2 = 4 to register 901.
            if (val)
                regVal[0] = (ushort)(1 << (numDo % 16));
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, (ushort)(addrUst + opi), regVal.Length, regVal);
        }

        /// <summary>
        /// Установить значения флагов всех пусковых органов
        /// </summary>
        public override void SetPoFlags(bool[] maskEdit, bool[] maskVal)
        {
            // Read-modify-write over registers 900–901. The current mask is read, only flags
            // marked in maskEdit change, and both registers are written back together. Both masks
            // need at least 21 entries.
            int addrUst = 900;
            byte[] maskOld = GetMaskFlagPO();
            if (maskOld == null)
                return;

            // Convert.GetDWord and Convert.GetWords must act as inverses here, or untouched flags
            // would move on the write-back.
            int intMask = Convert.GetDWord(maskOld, 0);

            for (int i = 0; i < 21; i++)
            {
                // Setting flag 17 ORs in 0x20000; clearing it ANDs with ~0x20000.
                if (maskEdit[i])
                {
                    if (!maskVal[i])//0
                        intMask &= ~(1 << i);
                    else//1
                        intMask |= (1 << i);
                }
            }
            ushort[] buffMask = Convert.GetWords((uint)intMask);

            modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                (ushort)addrUst,
                buffMask.Length, buffMask);
        }

        /// <summary>
        /// Установить значение флага пускового органа осциллографа
        /// </summary>
        public override void SetOscPoFlag(int numDo, bool val)
        {
            // Same scheme as SetPoFlag, on registers 896–897.
            int addrUst = 896;
            double opi = Math.Floor((double)(numDo / 16));
            ushort[] regVal = new ushort[1];

            if (val)
                regVal[0] = (ushort)(1 << (numDo % 16));
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, (ushort)(addrUst + opi), regVal.Length, regVal);
        }

        /// <summary>
        /// Установить значения флагов всех пусковых органов осциллографаs
        /// </summary>
        public override void SetOscPoFlags(bool[] maskEdit, bool[] maskVal)
        {
            // Same read-modify-write as SetPoFlags, on registers 896–897.
            int addrUst = 896;
            byte[] maskOld = GetMaskFlagOscPO();
            if (maskOld == null)
                return;

            int intMask = Convert.GetDWord(maskOld, 0);

            for (int i = 0; i < 21; i++)
            {
                if (maskEdit[i])
                {
                    if (!maskVal[i])//0
                        intMask &= ~(1 << i);
                    else//1
                        intMask |= (1 << i);
                }
            }
            ushort[] buffMask = Convert.GetWords((uint)intMask);

            modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                (ushort)addrUst,
                buffMask.Length, buffMask);
        }
        #endregion

        #region Maxim

        /// <summary>
        /// Получить показания измерителя по индексу (0-3)
        /// </summary>
        public override Maximetr GetMaximetr(int numMaxim)
        {
            // Meter n starts at 360 + n*8 and takes 8 registers, so meter 2 reads 376–383.
            int addr = (int)(ADDR_MAXIM + numMaxim * (16 / 2));

            byte[] buffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)addr, 2 * 4);
            if (buffer == null)
                return null;

            return new Maximetr(buffer, 0);
        }

        /// <summary>
        /// Получить показания измерителей
        /// </summary>
        public override System.Collections.Generic.List<Maximetr> GetMaximetrs()
        {
            System.Collections.Generic.List<Maximetr> listMaxim = new System.Collections.Generic.List<Maximetr>();

            int addr = (int)ADDR_MAXIM;
            // 2 * 4 * 14 = 112 registers in one request, within the 125-register limit of a
            // holding-register read. Meter i is parsed from byte offset i*16.
            int len = 2 * 4 * 14;
            byte[] buffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)addr, len);
            if (buffer == null)
                return null;

            for (int i = 0; i < 14; i++)
            {
                Maximetr maxim = new Maximetr(buffer, (int)(i * 2 * 8));
                listMaxim.Add(maxim);
            }
            return listMaxim;
        }
        #endregion

        #region ADC0..5
        /// <summary>
        /// Получить значение фактического АЦП с аналогового входа по индексу (0-5)
        /// </summary>
        public override float GetAOSAdc(int numAos)
        {
            // Channel n's ADC float is two registers at 512 + n*2, so channel 3 reads 518–519.
            int addr = 512 + numAos * 4 / 2;

            byte[] reslt = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
               (ushort)addr, 2);
            if (reslt == null)
                return 0;

            // Swaps the two bytes inside each register before BitConverter.ToSingle, which reads
            // them in the machine's byte order.
            for (int i = 0; i < 4 / 2; i++)
            {
                int j = i << 1;
                byte b = reslt[j];
                reslt[j] = reslt[j + 1];
                reslt[j + 1] = b;
            }

            float res = BitConverter.ToSingle(reslt, 0);
            return res;
        }

        /// <summary>
        /// Получить значения фактического АЦП с аналоговых входов
        /// </summary>
        public override float[] GetAOSAdc()
        {
            // Makes one request per channel; a channel with no reply shows 0 rather than failing
            // the whole array.
            float[] res = new float[COUNT_ADC];

            for (int i = 0; i < COUNT_ADC; i++)
            {
                res[i] = GetAOSAdc(i);
            }
            return res;
        }
        #endregion

        #region Secondary
        /// <summary>
        /// Получить действующие значения на выходе преобразователя для указанного входа по индексу (0-5)
        /// </summary>
        public override float GetAOSSecondary(int numAos, int baseAddr)
        {
            // Value n sits at baseAddr + n*2, two registers per float; no reply gives 0.
            int addr = baseAddr + numAos * 4 / 2;

            byte[] reslt = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
               (ushort)addr, 2);
            if (reslt == null)
                return 0;

            return Convert.GetFloat(reslt, 0); ;
        }

        /// <summary>
        /// Получить значения действующие значения на выходе преобразователя
        /// </summary>
        public override float[] GetAOSSecondary()
        {
            // Reads 58 floats, 116 registers from 1792, in one request, and decodes each with
            // Convert.GetFloat at byte i*4.
            int addr = 1792;
            float[] vals = new float[58];
            byte[] buffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)addr, 58 * 2);
            if (buffer == null)
                return null;

            for (int i = 0; i < 58; i++)
            {
                vals[i] = Convert.GetFloat(buffer, i * 4);
            }
            return vals;
        }

        public override float[] ReadPhases()
        {
            // Reads 20 floats, 40 registers from 1920, in one request.
            int addr = 1920;
            float[] vals = new float[20];
            byte[] buffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)addr, 20 * 2);
            if (buffer == null)
                return null;

            for (int i = 0; i < 20; i++)
            {
                vals[i] = Convert.GetFloat(buffer, i * 4);
            }
            return vals;
        }

        /// <summary>
        /// Получить действующие значения мощностей на выходе преобразователя
        /// </summary>
        public override float[] GetAOSPowerSecondary()
        {
            // 1862 is 70 registers into the 1792 block, so these three values are floats 35–37 of
            // GetAOSSecondary, fetched one request each.
            int baseAddr = 1862;

            float[] vals = new float[3];
            for (int i = 0; i < 3; i++)
            {
                vals[i] = GetAOSSecondary(i, baseAddr);
            }
            return vals;
        }
        #endregion

        #region Primary
        /// <summary>
        /// Получить вычисленные действующие значения с учетом коэффициентов трансформации
        /// </summary>
        public override float GetAOSPrimary(int numAos, int baseAddr)
        {
            int addr = baseAddr + numAos * 4 / 2;

            byte[] reslt = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
               (ushort)addr, 2);
            if (reslt == null)
                return 0;

            return Convert.GetFloat(reslt, 0); ;
        }

        /// <summary>
        /// Получить вычисленные действующие значения с учетом коэффициентов трансформации
        /// </summary>
        public override float[] GetAOSPrimary()
        {
            // The primary block at 1664 mirrors the secondary one: 58 floats in one request.
            int addr = 1664;
            float[] vals = new float[58];
            byte[] buffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)addr, 58 * 2);
            if (buffer == null)
                return null;

            for (int i = 0; i < 58; i++)
            {
                vals[i] = Convert.GetFloat(buffer, i * 4);
            }
            return vals;
        }
        #endregion

        #region Беспримесные накопители

        /// <summary>
        /// Получить значение беспримесного накопителя 
        /// </summary>
        public override UInt64[] GetCounterPrimary()
        {
            int addr = 2048;
            ulong[] vals = new ulong[6];
            // Reads six 64-bit counters, 24 registers from 2048, each built from 8 bytes by
            // Convert.GetDDWord.
            byte[] buffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)addr,
                2 * 4 * 3);
            if (buffer == null)
                return null;

            for (int i = 0; i < 6; i++)
            {
                vals[i] = Convert.GetDDWord(buffer, i * 8);
            }
            return vals;
        }

        /// <summary>
        /// Получить тип применяемого рюкзака
        /// </summary>
        public override int GetTypeRukzak()
        {
            // Register 1334 comes right after the six BP registers 1328–1333. No reply or an empty
            // one gives 0, the same value as a stored type 0.
            ushort addr = 1334;

            byte[] reg = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                addr, 1);

            if (reg == null || reg.Length == 0)
                return 0;

            return (int)Convert.GetWord(reg, 0);
        }

        /// <summary>
        /// Получить вид БКАОС
        /// </summary>
        public override bool GetTypeRukzakAuto(ref int rukzType)
        {
            // Register 594 goes to rukzType only on success. On failure the ref value is left
            // unchanged and false is returned.
            ushort addr = 594;

            byte[] reg = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                addr, 1);

            if (reg == null || reg.Length == 0)
                return false;

            rukzType = (int)Convert.GetWord(reg, 0);
            return true;
        }




        #endregion

        #region Калибровка прибора Primary
        public override float[] GetAOSPowerPrimary()
        {
            // 1734 is 70 registers into the primary block at 1664, so these four values are floats
            // 35–38 of GetAOSPrimary.
            int baseAddr = 1734;

            float[] vals = new float[4];
            for (int i = 0; i < 4; i++)
            {
                vals[i] = GetAOSPrimary(i, baseAddr);
            }
            return vals;
        }

        public override float GetAOSFreqPrimary()
        {
            // 1676 is float 6 of the primary block at 1664.
            int baseAddr = 1676;
            return GetAOSPrimary(0, baseAddr);
        }
        #endregion
        #region Дискретные входы дискретные выходы и диоды

        public override bool[] GetBOS()
        {
            bool[] bos = new bool[COUNT_BOS];

            int addrBOS = 308;
            // The 11 BO bits fit in one register at 308. Bits are tested in the raw reply bytes:
            // byte i / 8, bit i % 8.
            int lenBOS = (int)Math.Ceiling(((double)COUNT_BOS / 16));

            byte[] buffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)addrBOS, lenBOS);
            if (buffer == null)
                return null;
            for (int i = 0; i < COUNT_BOS; i++)
            {
                int j = i / 8;
                bos[i] = (buffer[j] & (0x01 << (i % 8))) > 0;
            }

            return bos;
        }

        public override bool[] GetDiods()
        {
            bool[] diods = new bool[COUNT_DIODS];

            // Register 309 holds the 6 LED bits, in the same bit order as GetBOS.
            int addrDIODS = 309;
            int lenDIODS = (int)Math.Ceiling(((double)COUNT_DIODS / 16));

            byte[] buffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)addrDIODS, lenDIODS);
            if (buffer == null)
                return null;
            for (int i = 0; i < COUNT_DIODS; i++)
            {
                int j = i / 8;
                diods[i] = (buffer[j] & (0x01 << (i % 8))) > 0;
            }

            return diods;
        }

        public override bool[] GetBIS()
        {
            bool[] bis = new bool[COUNT_BIS];

            int addrBIS = 311;
            // The 24 BIS bits need two registers from 311.
            int lenBIS = (int)Math.Ceiling(((double)COUNT_BIS / 16));

            byte[] buffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)addrBIS, lenBIS);
            if (buffer == null)
                return null;
            for (int i = 0; i < COUNT_BIS; i++)
            {
                int j = i / 8;
                bis[i] = (buffer[j] & (0x01 << (i % 8))) > 0;
            }

            return bis;
        }
        #endregion

        public override AdcChanelsData[] GetAdcChanelsData()
        {
            var chanles = new AdcChanelsData[COUNT_ADC];
            for (int i = 0; i < COUNT_ADC; i++)
            {
                chanles[i] = new AdcChanelsData();
                // Each slot takes GetAdcChanelData's result, so a channel with no reply is null in
                // the array.
                chanles[i] = GetAdcChanelData(i);
            }

            return chanles;
        }

        public override AdcChanelsData GetAdcChanelData(int numAos)
        {
            var chanel = new AdcChanelsData();
            // Reads channel n's whole 96-register data block but decodes only its first five
            // floats: the constant value at byte 0, the first harmonic's value and angle at 4 and
            // 8, ADC min at 12 and max at 16.
            int addr = StartAddrAosData + numAos * LengthOneData;

            byte[] buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)addr, LengthOneData);
            if (buf == null)
                return null;

            chanel.constVal = Convert.GetFloat(buf, 0);

            Garmonica garmon = new Garmonica();
            garmon.curVal = Convert.GetFloat(buf, 4);
            garmon.ugol = Convert.GetFloat(buf, 8);
            chanel.garmonicas[0] = garmon;

            chanel.AdcMinVal = Convert.GetFloat(buf, 12);
            chanel.AdcMaxVal = Convert.GetFloat(buf, 16);

            return chanel;
        }

        /// <summary>
        /// Raw one-register read at 4096.
        /// </summary>
        public override byte[] get4toto()
        {
            ushort addr = 4096;

            return modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                addr, 1);
        }

        #region Каналы
        //настройки всех каналов
        public override float GetKoef(int numAos)
        {
            // Register 0 of channel n's setting area holds the value that GetAdcChanelSetting
            // reads as OffsetAdc; no reply gives 0.
            ushort addr = (ushort)(StartAddrAosSettings + numAos * LengthOneSetting);

            byte[] buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                addr, 2);

            float res = 0;

            if (buf != null)
                res = Convert.GetFloat(buf, 0);
            return res;
        }

        public override object GetUstObj(int idUst)
        {
            // Reads byteSize / 2 registers at the setting's address and returns a boxed value
            // whose type depends on the path. No reply gives −1 as an int. Sizes 4 and 2 give the
            // Convert.GetDWord or Convert.GetWord result. Any other size gives a uint 0.
            uint res = 0;
            SettingsNew setting = Iris120Ust.GetSetting(idUst);


            byte[] rec01Regs = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                setting.AddrMb, (int)(setting.byteSize / 2));
            if (rec01Regs == null)
                return -1;

            if(setting.byteSize == 4)
            {
                return Convert.GetDWord(rec01Regs, 0);
            }
            else if(setting.byteSize == 2)
            {
                return Convert.GetWord(rec01Regs, 0);
            }

            return res;
        }

        public override int GetUst(int idUst)
        {
            // Reads the value the same way as GetUstObj but returns it as an int. −1 marks no
            // reply, the same value as a stored −1.
            int res = 0;

            SettingsNew setting = Iris120Ust.GetSetting(idUst);


            byte[] rec01Regs = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                setting.AddrMb, (int)(setting.byteSize/2));
            if (rec01Regs == null)
                return -1;

            if(setting.byteSize == 4)
            {
                res = Convert.GetDWord(rec01Regs, 0);
            }
            else if(setting.byteSize == 2)
            {
                res = Convert.GetWord(rec01Regs, 0);
            }

            return res;
        }

        public object GetUstObj(ref ITransport serialPort, UInt32 addrMb, int idUst)
        {
            // Reads one register through the given port and address, whatever the setting's size,
            // so a 4-byte setting comes back as its first word only.
            uint res = 0;
            SettingsNew setting = Iris120Ust.GetSetting(idUst);


            byte[] rec01Regs = modbusTransport.SendRequestToPort(ref serialPort, addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS,
                setting.AddrMb, 1);
            if (rec01Regs == null)
                return -1;


            return Convert.GetWord(rec01Regs, 0);
        }


        /// <summary>
        /// Установить коэффициент канала
        /// </summary>
        public override bool SetKoef(int numAos, float val)
        {
            // Writes the float as two registers at the start of channel n's settings, where
            // GetKoef reads it.
            ushort addrUst = (ushort)(StartAddrAosSettings + numAos * LengthOneSetting);

            ushort[] regVal = Convert.GetDWord(val);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                addrUst, regVal.Length, regVal) != null;
        }
        /// <summary>
        /// Новый коэффициент трансформации температурного канала
        /// </summary>
        public override bool SetKoefT(int numAos, float val)
        {
            numAos = 5;
            // The channel index is forced to 5; the value sits after the offset, Ku1 and the three
            // tables of 20 floats, 124 registers into that channel's settings.
            ushort addrUst = (ushort)(StartAddrAosSettings + numAos * LengthOneSetting + 4 + 12 * 10);

            ushort[] regVal = Convert.GetDWord(val);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                addrUst, regVal.Length, regVal) != null;
        }
        /// <summary>
        /// Новый среднеквадратичный коэффициент трансформации температурного канала
        /// </summary>
        public override bool SetKoefTransformT(int numAos, float val)
        {
            numAos = 5;
            // Targets two registers past SetKoefT: register 126 of channel 5's area, which
            // GetAdcChanelSetting reads as KuT.
            ushort addrUst = (ushort)(StartAddrAosSettings + numAos * LengthOneSetting + 4 + 12 * 10 + 2);

            ushort[] regVal = Convert.GetDWord(val);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                addrUst, regVal.Length, regVal) != null;
        }
        /// <summary>
        /// Получить коэффициент гармоники канала
        /// </summary>
        public override float GetKoefGarmonic(int numAos)
        {
            // Reads register 2 of the channel area, the value GetAdcChanelSetting stores as Ku1.
            int addr = StartAddrAosSettings + numAos * LengthOneSetting + 2;

            byte[] buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)addr, 2);

            float res = 0;

            if (buf != null)
                res = Convert.GetFloat(buf, 0);
            return res;
        }

        /// <summary>
        /// Установить коэффициент гармоники канала
        /// </summary>
        public override bool SetKoefGarmonic(int numAos, float val, int numGarmonic = 0)
        {
            // numGarmonic steps two registers at a time from register 2, so 0 writes Ku1.
            ushort addrUst = (ushort)(StartAddrAosSettings + numAos * LengthOneSetting + 2 + numGarmonic * 2);

            ushort[] regVal = Convert.GetDWord(val);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                addrUst, regVal.Length, regVal) != null;
        }

        /// <summary>
        /// Вывод верхней границы диапазона
        /// </summary>
        public override bool SetLeftGranRange(int numAos, int numRange, float val)
        {
            // The left bound of range r is register 4 + r*2 of the channel area. Range 3 of
            // channel 1 is 5344 + 256 + 10 = 5610.
            ushort addrUst = (ushort)(StartAddrAosSettings + numAos * LengthOneSetting + 4 + numRange * 2);
            ushort[] regVal = Convert.GetDWord(val);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                addrUst, regVal.Length, regVal) != null;
        }

        /// <summary>
        /// Вывод верхней границы cos диапазона
        /// </summary>
        public override bool SetLeftGranRangeCos(int numRange, float val)
        {
            // Cos left bound r is register 7936 + r*2, inside the first 60 registers of the cos
            // area.
            ushort addrUst = (ushort)(StartAddrSettingsCos +  numRange * 2);
            ushort[] regVal = Convert.GetDWord(val);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                addrUst, regVal.Length, regVal) != null;
        }

        /// <summary>
        /// Вывод коэффициента K диапазона
        /// </summary>
        public override bool SetKoefKRange(int numAos, int numRange, float val)
        {
            // The K table starts 40 registers after the left bounds, at register 44, so range r is
            // 44 + r*2.
            ushort addrUst = (ushort)(StartAddrAosSettings + numAos * LengthOneSetting + 4 + 10 * 4 + numRange * 2);
            ushort[] regVal = Convert.GetDWord(val);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                addrUst, regVal.Length, regVal) != null;
        }

        /// <summary>
        /// Вывод коэффициента smwkb диапазона
        /// </summary>
        public override bool SetKoefBRange(int numAos, int numRange, float val)
        {
            // The B table starts at register 84, 40 registers after the K table.
            ushort addrUst = (ushort)(StartAddrAosSettings + numAos * LengthOneSetting + 4 + 10 * 4 * 2 + numRange * 2);
            ushort[] regVal = Convert.GetDWord(val);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                addrUst, regVal.Length, regVal) != null;
        }


        /// <summary>
        /// Вывод коэффициента smwkb диапазона
        /// </summary>
        public override bool SetKoefBRangeCos(int numRange, float val)
        {
            // Cos B value r is register 7996 + r*2, in the second half of the cos area.
            ushort addrUst = (ushort)(StartAddrSettingsCos + 60 + numRange * 2);
            ushort[] regVal = Convert.GetDWord(val);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                addrUst, regVal.Length, regVal) != null;
        }

        public override AdcChanelsSettings[] GetAdcChanelsSettings()
        {
            var chanels = new AdcChanelsSettings[COUNT_ADC];
            for (int i = 0; i < COUNT_ADC; i++)
            {
                // Each slot gets GetAdcChanelSetting's result, which is null for a channel that
                // did not answer.
                chanels[i] = new AdcChanelsSettings(20);
                chanels[i] = GetAdcChanelSetting(i);
            }
            return chanels;
        }

        public override AdcChanelsSettings GetAdcChanelsSettingsCos()
        {
            AdcChanelsSettings chanels = new AdcChanelsSettings(30);
            int addr = StartAddrSettingsCos;
            // Reads 120 registers as two 60-register requests, at 7936 and 7996, and joins them so
            // byte offsets run across both.
            byte[] buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (ushort)addr, 30 * 2);
            byte[] buf1 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)(addr + 30 * 2), 30 * 2);
            if (buf == null || buf1 == null)
                return null;
            
            byte[] bufAll = new byte[buf.Length + buf1.Length];
            for (int j = 0; j < buf.Length; j++)
            {
                bufAll[j] = buf[j];
            }
            for (int j = 0; j < buf1.Length; j++)
            {
                bufAll[buf.Length + j] = buf1[j];
            }

            int gran = chanels.Ranges.Length;
            int addrBuf;
            //перебираем диапазоны
            addrBuf = 0;
            // Range i takes its left bound from byte i*4 and its B value from byte 120 + i*4.
            for (int i = 0; i < gran; i++)
            {
                chanels.Ranges[i].LeftGran = Convert.GetFloat(bufAll, (int)(addrBuf + i * 4));
                chanels.Ranges[i].KoefB = Convert.GetFloat(bufAll, (int)(addrBuf + i * 4 + gran * 4));
            }

            return chanels;
        }

        public override AdcChanelsSettings GetAdcChanelSetting(int numAos)
        {
            AdcChanelsSettings chanels = new AdcChanelsSettings(20);
            int addr = StartAddrAosSettings + numAos * LengthOneSetting;
            // Reads the first 128 of the channel's 256 registers in two requests of 64, at base
            // and base + 64; for channel 1 these are 5600 and 5664.
            byte[] buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                   (ushort)addr, 32*2);
            byte[] buf1 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)(addr + 32 * 2), 32 * 2);
            if (buf == null || buf1 == null)
                return null;

            byte[] bufAll = new byte[buf.Length + buf1.Length];
            for (int j = 0; j < buf.Length; j++)
            {
                bufAll[j] = buf[j];
            }
            for (int j = 0; j < buf1.Length; j++)
            {
                bufAll[buf.Length + j] = buf1[j];
            }

            // Byte layout: offset at 0, Ku1 at 4, then left bounds from byte 8, K values from 88
            // and B values from 168, each table 20 floats.
            chanels.OffsetAdc = Convert.GetFloat(bufAll, 0);

            chanels.Ku1 = Convert.GetFloat(bufAll, 4);

            int gran = chanels.Ranges.Length;
            int addrBuf;
            //перебираем диапазоны
            addrBuf = 4 * 2;
            for (int i = 0; i < gran; i++)
            {
                chanels.Ranges[i].LeftGran = Convert.GetFloat(bufAll, (int)(addrBuf + i * 4));
                chanels.Ranges[i].KoefK = Convert.GetFloat(bufAll, (int)(addrBuf + i * 4 + gran * 4));
                chanels.Ranges[i].KoefB = Convert.GetFloat(bufAll, (int)(addrBuf + i * 4 + gran * 4 * 2));
            }

            // After the three tables addrBuf is 8 + 240 = 248, so OffsetAdcT is at byte 248 and
            // KuT at 252. These are registers 124 and 126, which SetKoefT and SetKoefTransformT
            // write.
            addrBuf += gran * 4 * 3;
            chanels.OffsetAdcT = Convert.GetFloat(bufAll, addrBuf);
            addrBuf += 4;
            chanels.KuT = Convert.GetFloat(bufAll, addrBuf);

            return chanels;
        }

        public override float GetAdcChanelNumGarmonic(int numAos, int numGarmonic)
        {
            float res = 0;
            int addrBase = StartAddrAosData + numAos * LengthOneData;

            byte[] buf;
            // Harmonic 0 is the constant value at the block start. Harmonic k ≥ 1 reads the first
            // float of the k-th value/angle pair at base + 2 + (k−1)*4, so k = 3 reads base + 10.
            if (numGarmonic == 0)
            {
                buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)addrBase, 2);
            }
            else
            {
                int addr = addrBase + 2 + (numGarmonic - 1) * 4;
                buf = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                (ushort)addr, 2);
            }

            if (buf != null)
            {
                res = Convert.GetFloat(buf, 0);
            }
            return res;
        }

        public override bool SaveTableCalibr()
        {
            ushort[] reg = new ushort[1];
            reg[0] = 7;
            // Sends code 7 to register 1 through SendRequest2 with the arguments 1500 and 2. The
            // result is not checked and true is always returned.
            modbusTransport.SendRequest2(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                1,
                reg.Length,
                reg,1500,2);
            return true;
        }

        public override bool RecoveryFactoryTableCalibr()
        {
            ushort[] reg = new ushort[1];
            // Sends code 8 the same way as SaveTableCalibr.
            reg[0] = 8;
            modbusTransport.SendRequest2(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                1,
                reg.Length,
                reg,1500,2);
            return true;
        }

        #endregion

        #region Info

        public override byte[] GetSettingsRs485()
        {
            ushort addrFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_READ_RS485_PARAMETERS;

            byte[] data = new byte[1];
            // RS-485 and USB parameters share one read subfunction. The single data byte picks the
            // interface: 0 here and 1 in GetSettingsUsb.
            data[0] = 0x00;


            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                addrFunc,
                1,
                data,
                1000,
                2);
        }

        public override byte[] GetSettingsUsb()
        {
            ushort addrFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_READ_RS485_PARAMETERS;

            byte[] data = new byte[1];
            data[0] = 0x01;


            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                addrFunc,
                1,
                data,
                1000,
                2);
        }

        /// <summary>
        /// Sends the caller's bytes unchanged as the write-parameters payload and returns the raw
        /// reply, or null when there is none.
        /// </summary>
        public override byte[] SetSettingsRs485Usb(byte[] settings)
        {
            ushort addrFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_WRITE_RS485_PARAMETERS;
            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                addrFunc,
                settings.Length,
                settings,
                1000,
                2);
        }



        /// <summary>
        /// Any reply from register 0x0100 counts as true; only a missing reply gives false.
        /// </summary>
        public override bool checkIsFirmware()
        {
            return modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                0x0100,
                1) != null;
        }
        #endregion

        /// <summary>
        /// Информация о модуле, резервное сохранение вых цепей, DI SP Age темперартура 0-62
        /// </summary>
        public override byte[] GetDevInfo(byte[] listParam)
        {
            // Passes listParam unchanged as the device-info payload and returns the raw reply.
            ushort addrFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_GET_DEVICE_INFO;
            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                addrFunc,
                listParam.Length,
                listParam,
                1000,
                2);
        }

        public override bool RebootToBootloader()
        {
            // Sends the firmware-update subfunction with no payload; true is returned whatever the
            // reply.
            ushort addrFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_UPDATE_FIRMWARE;
            modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                addrFunc,
                0,
                null,
                1000,
                2);
            return true;
        }

        public override bool SetSostDiods(int Sost)
        {
            ushort addr = 290;
            ushort[] reg = new ushort[1];
            // Repeats the same state in three 2-bit fields at bits 0, 2 and 4 of register 290.
            // State 1 writes 1 | 4 | 16 = 21.
            reg[0] = (ushort)(Sost | Sost << 2 | Sost << 4);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                addr, 1, reg) != null;
        }

        public override bool SetSostDiod(int Sost, int numSign)
        {
            ushort addr = 290;
            ushort[] reg = new ushort[1];
            // Only field numSign gets the state, and the other fields go out as 0. State 3 for
            // field 2 writes 3 << 4 = 48.
            reg[0] = (ushort)(Sost << numSign * 2);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                addr, 1, reg) != null;
        }

        public override bool SetSostBlinkers(int Sost)
        {
            ushort addr = 288;
            ushort[] reg = new ushort[1];
            // ORs Sost in at each of the 7 bit positions, so state 1 fills bits 0–6 and writes 127
            // to register 288.
            for (int i = 0; i < COUNT_BLINKERS; i++)
            {
                reg[0] |= (ushort)(Sost << i);
            }

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                addr, 1, reg) != null;
        }

        public override bool SetSostBlinkers(int numBlinker, int Sost)
        {
            ushort addr = 288;
            ushort[] reg = new ushort[1];
            // Only blinker numBlinker's bit is set in the written value; the rest of register 288
            // goes out as 0.
            reg[0] |= (ushort)(Sost << numBlinker);

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                addr, 1, reg) != null;
        }

        public override FileInfomations OpenFileInf(byte typeOpen, string pathFile)
        {
            // Opens the file with a 5000 ms timeout and builds FileInfomations from the raw reply;
            // returns null when the device gives no reply.
            byte[] res = OpenFile(typeOpen, pathFile, false, 5000);
            if (res == null)
                return null;

            return new FileInfomations(res);
        }

        public override bool PuskOscill()
        {
            ushort[] reg = new ushort[1];
            // Writes command code 1 to register 1; true means any reply came back.
            reg[0] = 1;
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                1,
                reg.Length,
                reg) != null;
        }

        public override bool OnBle()
        {
            ushort[] reg = new ushort[1];
            // Writes command code 2 to register 1; true means any reply came back.
            reg[0] = 2;
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                1,
                reg.Length,
                reg) != null;
        }

        public override bool ResetMaxim()
        {
            ushort[] reg = new ushort[1];
            // Writes command code 4 to register 1; true means any reply came back.
            reg[0] = 4;
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                1,
                reg.Length,
                reg) != null;
        }

        public override bool ResetTechRegistration()
        {
            ushort[] reg = new ushort[1];
            // Writes command code 17 to register 1; true means any reply came back.
            reg[0] = 17;
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                1,
                reg.Length,
                reg) != null;
        }

        public override bool RestartDevice()
        {
            ushort[] reg = new ushort[1];
            // Writes command code 5 to register 1, the same request UpdatePOEsp and ReloadRequest
            // send; here the result reflects whether a reply came back.
            reg[0] = 5;
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                1,
                reg.Length,
                reg) != null;
        }

        public override bool DeleteAllOscill()
        {
            ushort[] reg = new ushort[1];
            // Sends code 6 through SendRequest2 with the extra arguments 10000 and 1. The result
            // is ignored and true is returned.
            reg[0] = 6;
            modbusTransport.SendRequest2(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                1,
                reg.Length,
                reg, 10000, 1);
            return true;
        }

        public override bool RecoveryDefaultUst()
        {
            ushort[] reg = new ushort[1];
            // Sends code 9; the reply is ignored and true is always returned.
            reg[0] = 9;
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                1,
                reg.Length,
                reg);
            return true;
        }

        public override ushort? ReadCountOscill()
        {
            ushort addrFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_GET_NUMBER_OF_OSCILLOGRAMS;
            // The count is the first word of the subfunction's reply, or null when there is none.
            byte[] res = modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                addrFunc,
                0,
                null,
                1000,
                2);
            if (res == null)
                return null;

            return (ushort)Convert.GetWord(res, 0);
        }

        public override System.Collections.Generic.List<OscillInfomations> GetOscillsList(ushort count, ushort idxBaseOscil, bool isNewVer = false, System.Collections.Generic.List<string> DiNameList = null)
        {
            System.Collections.Generic.List<OscillInfomations> listOscill = new System.Collections.Generic.List<OscillInfomations>();
            try
            {
                ushort addrFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_GET_OSCILLOGRAM_INFO;
                ushort readCount = 0;
                // Requests walk forward from idxBaseOscil in batches. Count 12 from index 100 asks
                // for (100, 5), then (105, 5), then (110, 2).
                while (count > readCount)
                {
                    ushort idxOscill = (ushort)(idxBaseOscil + readCount);
                    // Fewer than five remaining records are asked for as they are; each record is
                    // 21 bytes.
                    ushort countReq = (ushort)((count - readCount) / 5 == 0 ? count - readCount : 5);
                    // The 4-byte payload holds the first two bytes of Convert.GetByte for the
                    // index, then the first two for the count.
                    byte[] idxBytes = Convert.GetByte(idxOscill);
                    byte[] countBytes = Convert.GetByte(countReq);
                    byte[] data = new byte[4];
                    data[0] = idxBytes[0];
                    data[1] = idxBytes[1];
                    data[2] = countBytes[0];
                    data[3] = countBytes[1];

                    byte[] res = modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                        addrFunc,
                        data.Length,
                        data,
                        1000,
                        2);
                    // A fixed 300 ms pause follows every request, so each batch costs at least
                    // that much time.
                    System.Threading.Thread.Sleep(300);
                    // A missing reply, or one shorter than a single record, aborts the whole list
                    // with null and discards batches already read.
                    if (res == null || res.Length < 21)
                        return null;

                    try
                    {
                        // readCount grows by the records actually returned. If a reply holds fewer
                        // than asked, the next batch starts right after them.
                        for (int i = 0; i < res.Length / 21; i++)
                        {
                            readCount++;
                            listOscill.Add(new OscillInfomations(res, i * 21, TypeDeviceIris.TDI_IRIS120, DiNameList));
                        }
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            return listOscill;
        }

        public override byte[] OpenFile(byte typeOpen, string pathFile, bool isSpec = false, int timeoutMs = 5000)
        {
            ushort addrFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_OPEN_FILE;
            // Payload is the open-type byte, the ASCII path and a zero terminator, so
            // "/PRJ/project.bin" (16 characters) gives 18 bytes. Callers use the reply's first
            // byte as the file id.
            byte[] path = System.Text.Encoding.ASCII.GetBytes(pathFile);
            byte[] data = new byte[1 + path.Length + 1];
            data[0] = typeOpen;
            Array.Copy(path, 0, data, 1, path.Length);
            data[data.Length - 1] = 0;

            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                addrFunc,
                data.Length,
                data,
                timeoutMs,
                2);
        }

        public override byte[] CloseFile(byte id, bool isSpec = false)
        {
            // One-byte payload: the id taken from OpenFile's reply.
            ushort addrFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_CLOSE_FILE;
            byte[] data = new byte[1];
            data[0] = id;

            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                addrFunc,
                data.Length,
                data,
                1000,
                2);
        }

        public override byte[] GetBlockFile(byte id, int offset, byte lenghtData, bool isSpec = false)
        {
            ushort addrFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_READ_FILE;
            // 6-byte payload: the id, 4 offset bytes from Convert.GetByte, then the block length,
            // at most 255.
            byte[] data = new byte[6];
            data[0] = id;
            byte[] offsetBytes = Convert.GetByte(offset);
            Array.Copy(offsetBytes, 0, data, 1, offsetBytes.Length);
            data[5] = lenghtData;

            // isSpec switches to SendRequestAddr249_fun65 with the arguments 1000 and 3; otherwise
            // the normal function-65 path is used.
            if (isSpec)
            {
                return modbusTransport.SendRequestAddr249_fun65(MB_Functions.MB_USER_FUNCTION_65,
                    addrFunc,
                    data.Length,
                    data,
                    1000,
                    3);
            }

            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                addrFunc,
                data.Length,
                data,
                1000,
                2);
        }

        public override byte[] GetBlockFile(byte id, int offset, byte lenghtData)
        {
            return GetBlockFile(id, offset, lenghtData, false);
        }

        public override byte[] GetFile(FileInfomations inf, bool isSpec = false)
        {
            // Reads the file in 241-byte blocks plus a final remainder, so a 500-byte file takes
            // 241, 241 and 18. A size of 0 returns an empty array without sending a request.
            int size = (int)inf.sizeFile;
            byte[] file = new byte[size];
            int offset = 0;
            while (offset < size)
            {
                byte len = (size - offset) / 241 > 0 ? (byte)241 : (byte)((size - offset) % 241);
                byte[] block = GetBlockFile(inf.id, offset, len, isSpec);
                if (block == null || block.Length == 0)
                    return null;

                // Each reply starts with a 5-byte header before the data, so copying begins at
                // byte 5. Any missing or empty block aborts with null.
                Array.Copy(block, 5, file, offset, len);
                offset += len;
            }
            return file;
        }

        public override byte[] GetFile(FileInfomations inf)
        {
            return GetFile(inf, false);
        }

        public override byte[] SetBlockFile(byte id, int offset, byte[] data, int lenghtData, bool isSpec = false)
        {
            ushort addrFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_WRITE_FILE;
            // The packet holds the id, 4 offset bytes, then lenghtData bytes of data, so data must
            // hold at least that many bytes.
            byte[] sendpack = new byte[5 + lenghtData];
            sendpack[0] = id;
            Array.Copy(Convert.GetByte(offset), 0, sendpack, 1, 4);
            Array.Copy(data, 0, sendpack, 5, lenghtData);

            byte[] res = modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                addrFunc,
                sendpack.Length,
                sendpack,
                1000,
                2);
            // The write is accepted only if the reply is longer than 5 bytes and its bytes 1–4,
            // read most significant first, equal the offset sent.
            if (res != null && res.Length > 5 && (res[1] << 24 | res[2] << 16 | res[3] << 8 | res[4]) == offset)
                return res;

            return null;
        }

        public override bool SetFileConfiguration(System.IO.FileStream fileFk)
        {
            // Opens /PRJ/project.bin with type 0 and uses the reply's first byte as the file id
            // for every block and for the close.
            byte[] file = OpenFile(0, "/PRJ/project.bin", false, 5000);
            if (file == null)
                return false;
            // Streams the file in 235-byte blocks, trying each up to 3 times. A block that fails
            // all 3 tries closes the file and returns false. A 500-byte file goes as 235, 235 and
            // 30.
            byte[] buf = new byte[235];
            int offset = 0;
            while (offset < fileFk.Length)
            {
                int len = fileFk.Read(buf, 0, 235);
                for (int maxTries = 3, attempt = 1; attempt <= maxTries; attempt++)
                {
                    if (SetBlockFile(file[0], offset, buf, len, false) != null)
                        break;
                    if (attempt == maxTries)
                    {
                        CloseFile(file[0], false);
                        return false;
                    }
                }
                offset += len;
            }
            // After the last block the file is closed and ApplyFileConfig(0) is sent. Neither
            // reply is checked, so true confirms only the block writes.
            CloseFile(file[0], false);
            ApplyFileConfig(0);
            return true;
        }

        public override bool SetFileConfiguration(byte[] fileFk)
        {
            // Follows the same sequence as the FileStream overload, reading the array through a
            // MemoryStream.
            System.IO.Stream stream = new System.IO.MemoryStream(fileFk);
            byte[] file = OpenFile(0, "/PRJ/project.bin", false, 5000);
            if (file == null)
                return false;
            byte[] buf = new byte[235];
            int offset = 0;
            while (offset < fileFk.Length)
            {
                int len = stream.Read(buf, 0, 235);
                for (int maxTries = 3, attempt = 1; attempt <= maxTries; attempt++)
                {
                    if (SetBlockFile(file[0], offset, buf, len, false) != null)
                        break;
                    if (attempt == maxTries)
                    {
                        CloseFile(file[0], false);
                        return false;
                    }
                }
                offset += len;
            }
            CloseFile(file[0], false);
            ApplyFileConfig(0);
            return true;
        }

        public override byte[] ApplyFileConfig(byte typeApply = 0)
        {
            // One-byte payload selects the apply type; the raw reply is returned.
            ushort addrFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_APPLY_PROJECT;
            byte[] data = new byte[1];
            data[0] = typeApply;

            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                addrFunc,
                data.Length,
                data,
                1000,
                2);
        }

        public override bool SetModeTestCan()
        {
            // Register 8212 gets 1. SetSpeedTestCan uses register 8224, and ResetModeTestCan
            // writes to register 1.
            ushort addr = 8212;
            ushort[] reg = new ushort[1];
            reg[0] = 1;

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                addr, 1, reg) != null;
        }

        public bool ApplyConnectionSettings()
        {
            ushort[] reg = new ushort[1];
            // Writes command code 11 to register 1; ApplyEthernetSettings uses code 12.
            reg[0] = 11;
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                1,
                reg.Length,
                reg) != null;
        }

        public override bool ApplyEthernetSettings()
        {
            ushort[] reg = new ushort[1];
            reg[0] = 12;
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                1,
                reg.Length,
                reg) != null;
        }

        public override bool SetSpeedTestCan(ushort numSpeed)
        {
            ushort addr = 8224;
            ushort[] reg = new ushort[1];
            reg[0] = numSpeed;

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                addr, 1, reg) != null;
        }

        public override bool ResetModeTestCan()
        {
            ushort[] reg = new ushort[1];
            // Writes the value 8213 to command register 1 and returns true without checking the
            // reply.
            reg[0] = 8213;
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                1, 1, reg);
            return true;
        }

        /// <summary>
        /// Reads six registers from 0x210 through the base class's ReadRegisters.
        /// </summary>
        public override ushort[] GetPowerQualityState()
        {
            return ReadRegisters(0x210, 6);
        }

        /// <summary>
        /// Возвращает информацию об Ethernet-интерфейсах, экземпляр класса
        /// EthBpInfo, содержащий информацию об Ethernet-интерфейсах.
        /// </summary>
        /// <returns>Возвращает null в случае неудачной попытки получения
        /// информации об Ethernet-интерфейсах.
        /// </returns>
        public override EthBpInfo GetEthDiag()
        {
            // Needs all 25 registers from 0x910, 50 bytes; a shorter or missing reply gives null.
            const ushort startQueryAddr = 0x910;
            const int WordsCount = 25;
            const int BytesCount = WordsCount * 2;
            byte[] buffer;
            EthBpInfo result;
            int reg;

            buffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                startQueryAddr, WordsCount);

            if (buffer == null || buffer.Length < BytesCount)
            {
                return null;
            }

            result = new EthBpInfo();

            //чтение версии подключенного БП
            reg = Convert.GetWord(buffer, 0);
            // The first word packs the version as 5, 5 and 6 bits, so 0x0843 gives 1.1.3.
            result.Version[0] = (reg & 0xF800) >> 11;
            result.Version[1] = (reg & 0x07C0) >> 6;
            result.Version[2] = (reg & 0x003F);
            result.VersionRev = Convert.GetWord(buffer, 2);

            result.Slot = Convert.GetWord(buffer, 4);
            result.DiagWord = Convert.GetWord(buffer, 6);

            //Ethernet 0
            result.isLinkUp[0] = (Convert.GetWord(buffer, 8) != 0);
            // Each port block is 10 words: a link flag, 3 MAC words, then IP, mask and gateway as
            // 2 words each, all assembled with the first word lowest. Port 0 starts at byte 8 and
            // port 1 at byte 30, with the serial number word at byte 28 between them.
            result.mac[0] = Convert.GetWordInv(buffer, 10) |
                ((ulong)Convert.GetWordInv(buffer, 12) << 16) |
                ((ulong)Convert.GetWordInv(buffer, 14) << 32);
            result.ip[0] = Convert.GetWordInv(buffer, 16) |
                (Convert.GetWordInv(buffer, 18) << 16);
            result.mask[0] = Convert.GetWordInv(buffer, 20) |
                (Convert.GetWordInv(buffer, 22) << 16);
            result.gw[0] = Convert.GetWordInv(buffer, 24) |
                (Convert.GetWordInv(buffer, 26) << 16);
            result.SerialNum = Convert.GetWord(buffer, 28);

            //Ethernet 1
            result.isLinkUp[1] = (Convert.GetWord(buffer, 30) != 0);
            result.mac[1] = Convert.GetWordInv(buffer, 32) |
                ((ulong)Convert.GetWordInv(buffer, 34) << 16) |
                ((ulong)Convert.GetWordInv(buffer, 36) << 32);
            result.ip[1] = Convert.GetWordInv(buffer, 38) |
                (Convert.GetWordInv(buffer, 40) << 16);
            result.mask[1] = Convert.GetWordInv(buffer, 42) |
                (Convert.GetWordInv(buffer, 44) << 16);
            result.gw[1] = Convert.GetWordInv(buffer, 46) |
                (Convert.GetWordInv(buffer, 48) << 16);

            return result;
        }
    }
}
