/*
 * Reads and writes registers of an Iris-family device over Modbus and turns the replies into typed
 * values. Every request goes through the inherited modbusTransport field, which this class uses
 * but never assigns. Most members send one holding-register read or write, treat a null reply as
 * failure and decode the reply bytes with the Utility.Convert helpers. Settings are handled
 * through IrisBaseUst tables that list setting ids in register order: GetSettings and SetSettings
 * walk those tables in the same block order, between the device and a 260-slot array indexed by
 * setting id. File transfer uses user function 65 subfunctions: OpenFile returns the file id in
 * its first byte, GetFile and SetFileConfiguration then move the data in blocks, and CloseFile
 * ends the exchange.
 */
using IrisTransport;
using Modbus.ModbusClient.MemoryMapDevice;
using Modbus.ModbusClientNS;
using Modbus.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Набор параметров из памяти устройства Ирис + Almevik
    /// </summary>
    public class MMIrisBase : MMBaseDevice
    {
        /// <summary>
        /// Кол-во блинкеров
        /// </summary>
        public override int COUNT_BLINKERS => 7;

        /// <summary>
        /// Кол - во каналов ацп
        /// </summary>
        public override int COUNT_ADC => 6;

        /// <summary>
        /// Кол - во каналов аос
        /// </summary>
        public override int COUNT_AOS => 12;

        /// <summary>
        /// Количество дискретных входов
        /// </summary>
        public override int COUNT_DI => 15;

        /// <summary>
        /// Количество дискретных выходов
        /// </summary>
        public override int COUNT_DO => 1;

        /// <summary>
        /// Количество бинарных сигналов
        /// </summary>
        public override int COUNT_BOS => 11;

        /// <summary>
        /// Количество дисплейных диодов
        /// </summary>
        public override int COUNT_DIODS =>6;

        /// <summary>
        /// Количество бинарных входных сигналов
        /// </summary>
        public override int COUNT_BIS => 24;

        /// <summary>
        /// Количество бинарных сигналов части самодиагностики WORD/BIT.
        /// </summary>
        public override int COUNT_SIGN_DIAG => 17;

        /// <summary>
        /// Адрес первого максиметра в памяти
        /// </summary>
        public override int ADDR_MAXIM => 360;

        /// <summary>
        /// Стартовый/смещение адрес данных ацп модуля AiAo
        /// </summary>
        public override int StartAddrAosData => 0x1100;

        /// <summary>
        /// Длина одного блока данных ацп модуля AiAo
        /// </summary>
        public override int LengthOneData => 96;

        /// <summary>
        /// Стартовый/смещение адрес уставок ацп модуля AiAo
        /// </summary>
        public override int StartAddrAosSettings => 0x14E0;

        /// <summary>
        /// Стартовый/смещение адрес уставок для косинусных ацп 
        /// </summary>
        public override int StartAddrSettingsCos => 0x1F00;

        /// <summary>
        /// Длина одного блока уставок ацп модуля AiAo
        /// </summary>
        public override int LengthOneSetting => 256;

        /// <summary>
        /// Id устройства для данного класса
        /// </summary>
        public override uint IdDevice
        {
            get
            {
                // Returns the id stored by the constructor. No request is sent, so the value does
                // not depend on the connected device.
                return idDevice_;
            }
        }

        /// <summary>
        /// Only the device id is set here. Every request method below uses modbusTransport, so that
        /// field must hold a transport before any of them is called.
        /// </summary>
        public MMIrisBase() : base()
        {
            idDevice_ = (uint)MemoryMapId.MB_ID_IRIS_BASE;
        }


        #region реализация интерфейса MMBase
        /// <summary>
        /// Получить идентификатор устройства
        /// </summary>
        /// <returns>идентификатор устройства, если ошибка обращения к памяти - 0</returns>
        public override UInt16 GetId()
        {
            // Reads the single id register. A null reply gives 0, so 0 means either no answer or a
            // stored id of zero. The two bytes of the one register form the returned word.
            byte[] ret = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                                                  (ushort)MMBaseDevice.ADDR_ID_DEVICE,
                                                  1);
            if (ret == null) return 0;
            return Utility.Convert.GetWord(ret[0], ret[1]);
        }

        /// <summary>
        /// Получить серийный номер устройства
        /// </summary>
        /// <returns>Серийный номер, если ошибка обращения к памяти - 0</returns>
        public override int GetSerialNum()
        {
            // The serial number takes the two registers right after the id register. GetDWord
            // combines the four reply bytes from offset 0 into one 32-bit value. A missing reply
            // gives 0.
            byte[] ret = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                                                  (ushort)(MMBaseDevice.ADDR_ID_DEVICE + 1),
                                                  2);
            if (ret == null) return 0;
            return Utility.Convert.GetDWord(ret, 0);
        }


        /// <summary>
        /// Записать серийный номер устройства
        /// </summary>
        public override void SetSerialNum(uint SerialNum)
        {
            // GetWords splits the number into register words, which are written from
            // ADDR_ID_DEVICE + 1, the same place GetSerialNum reads. The reply is ignored, so the
            // caller gets no signal when the write fails.
            ushort[] writes = Utility.Convert.GetWords(SerialNum);
            //Записываем серийный номер
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                                                  (ushort)(MMBaseDevice.ADDR_ID_DEVICE + 1),
                                                  writes.Length, writes);
        }
        /// <summary>
        /// Записать серийный номер устройства
        /// </summary>
        public override void SetSerialNum(string SerialNum)
        {
            uint tmpSerialNum;
            // Text that is not a plain unsigned 32-bit number, including null, empty, negative or
            // too large values, is dropped without sending any request.
            if (uint.TryParse(SerialNum, out tmpSerialNum) == false)
            {
                return;
            }
            this.SetSerialNum(tmpSerialNum);
        }

        /// <summary>
        /// Получить версию прошивки ПО.
        /// </summary>
        /// <returns>Строка с версией</returns>
        public override string GetVersionPO()
        {
            string sRet = "";
            int iPos = 0;
            // Word 0x105 packs three fields and word 0x106 holds the fourth. v1 is the top 5 bits
            // of byte 0, v2 is 5 bits taken across the byte boundary, and v3 is the low 6 bits of
            // byte 1. For example, bytes 0x0A 0x45 give v1 = 1, v2 = (0x28 | 0x01) & 0x1F = 9, v3
            // = 5.
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 0x105, 3);
            // Three registers were requested, so at least six bytes are needed. A null or shorter
            // reply leaves the empty string as the result.
            if (data != null && data.Length >= 3 * 2)
            {
                int v1 = data[iPos] >> 3;
                int v2 = ((data[iPos] << 2) | (data[iPos + 1] >> 6)) & 0x1f;
                int v3 = data[iPos + 1] & 0x3f;

                // The fourth field is the whole second register, taken from bytes 2 and 3 of the
                // reply.
                int v4 = Utility.Convert.GetWord(data[2], data[3]);

                sRet = v1.ToString() + "." + v2.ToString() + "." + v3.ToString() + "." + v4.ToString();
            }

            return sRet;
        }

        /// <summary>
        /// Получить ревизию прошивки ПО.
        /// </summary>
        /// <returns>Ревизия, если ошибка - 0</returns>
        public override int GetVersionPORev()
        {
            // Sends the same three-register read as GetVersionPO but returns only the fourth
            // field, the word in bytes 2 and 3. A real revision of 0 cannot be told apart from a
            // failed read.
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 0x105, 3);
            if (data != null && data.Length >= 3 * 2)
            {
                int v4 = Utility.Convert.GetWord(data[2], data[3]);

                return v4;
            }

            return 0;
        }

        /// <summary>
        /// Получить версию прошивки блютус.
        /// </summary>
        /// <returns>Строка с версией</returns>
        public override string GetVersionBLE()
        {
            string sRet = "";
            int iPos = 0;
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 0x900, 4);
            if (data != null && data.Length >= 2 * 4)
            {
                int v1 = Utility.Convert.GetWord(data[iPos], data[iPos + 1]);
                iPos += 2;
                int v2 = Utility.Convert.GetWord(data[iPos], data[iPos + 1]);
                iPos += 2;
                int v3 = Utility.Convert.GetWord(data[iPos], data[iPos + 1]);
                iPos += 2;

                int v4 = Utility.Convert.GetWord(data[iPos], data[iPos + 1]);
                iPos += 2;

                sRet = v1.ToString() + "." + v2.ToString() + "." + v3.ToString() + "." + v4.ToString();
            }

            return sRet;
        }

        /// <summary>
        /// Получить ревизию прошивки блютус.
        /// </summary>
        /// <returns>Ревизия, если ошибка - 0</returns>
        public override int GetVersionBLERev()
        {
            int iPos = 0;
            // Sends the same four-register read as GetVersionBLE and returns the word at byte
            // offset 6, the fourth field. A null or short reply gives 0.
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 0x900, 4);
            if (data != null && data.Length >= 2 * 4)
            {
                ushort v1 = Utility.Convert.GetWord(data[iPos], data[iPos + 1]);
                iPos += 2;
                ushort v2 = Utility.Convert.GetWord(data[iPos], data[iPos + 1]);
                iPos += 2;
                ushort v3 = Utility.Convert.GetWord(data[iPos], data[iPos + 1]);
                iPos += 2;

                ushort v4 = Utility.Convert.GetWord(data[iPos], data[iPos + 1]);
                iPos += 2;

                return v4;
            }

            return 0;
        }

        /// <summary>
        /// Получить дату производства.
        /// </summary>
        /// <returns>Дата производства</returns>
        public override DateTime GetDateTimeProductionDevice()
        {
            // Register 0x103 packs the day (top 5 bits of byte 0), the month (low 3 bits of byte 0
            // and the top bit of byte 1) and the year offset from 2000 (low 7 bits of byte 1).
            // Register 0x104 holds the minute in byte 2 and the hour in byte 3. For example, bytes
            // 0x79 0x18 give day 15, month ((0x79 << 1) | 0) & 0x0F = 2 and year offset 24.
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 0x103, 2);
            // A missing reply returns DateTime.MinValue instead of throwing.
            if (data == null) return new DateTime();
            int idx = 0;
            int day = (data[idx] >> 3);
            int month = ((data[idx] << 1) | (data[idx + 1] >> 7)) & 0x0f;
            int year = 2000 + (data[idx + 1] & 0x7f);
            idx += 2;

            // Minute and hour are single bytes, in the order SetDateTimeProductionDevice writes
            // them.
            int minute = data[idx];
            idx += 1;
            int hour = data[idx];

            // A stored day or month of 0 is raised to 1 so the DateTime constructor does not throw.
            // An invalid hour still throws.
            if (day == 0)
            {
                day = 1;
            }
            if (month == 0)
            {
                month = 1;
            }

            // Besides the hour, a minute above 59 or a day past the end of the decoded month also
            // makes this constructor throw to the caller.
            return new DateTime(year, month, day, hour, minute, 0);
        }

        /// <summary>
        /// Записать дату производства.
        /// </summary>
        public override void SetDateTimeProductionDevice(DateTime dateTime)
        {
            // Builds the same four-byte layout that GetDateTimeProductionDevice decodes. The bytes
            // are then packed into two registers and written at 0x103.
            byte[] data = new byte[4];
            int idx = 0;
            // day
            data[idx] = (byte)(dateTime.Day << 3);
            // Byte 0 holds the day in its top 5 bits and the upper three bits of the month in its
            // low 3 bits. For example, day 15 and month 2 give (15 << 3) | (2 >> 1) = 0x78 | 0x01
            // = 0x79, the byte in the decode example.
            data[idx] = (byte)((data[idx] & 0xF8) | (dateTime.Month >> 1));
            idx++;
            // month
            data[idx] = (byte)((dateTime.Month & 0x01) << 7);
            // Byte 1 takes the low bit of the month in bit 7 and the year minus 2000 in its low 7
            // bits. Only years 2000 to 2127 fit: a larger offset sets bit 7 and overlaps the month
            // bit after the byte cast.
            data[idx] = (byte)((data[idx] & 0x80) | (dateTime.Year - 2000));
            idx++;
            // minutes
            data[idx] = (byte)dateTime.Minute;
            idx++;
            // hours
            data[idx] = (byte)dateTime.Hour;

            ushort[] wr = new ushort[2];
            wr[0] = (ushort)Utility.Convert.GetWord(data, 0);
            // The four bytes become two words, built with the same GetWord pairing used when
            // reading. They go out in one multiple-register write. The reply is ignored, so
            // failure is not reported.
            wr[1] = (ushort)Utility.Convert.GetWord(data, 2);

            modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                                      0x103,
                                      wr.Length,
                                      wr);
        }

        /// <summary>
        /// Получить дату производства.
        /// </summary>
        /// <returns>Дата производства</returns>
        public override DateTime GetDateTimeProductionPO()
        {
            // Reads the single register 0x107, which uses the same day, month and year packing as
            // 0x103. Here the stored month is counted from 0, so 1 is added. Day 0 is not
            // corrected, so a stored day of 0 makes the DateTime constructor throw.
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 0x107, 1);
            if (data == null) return new DateTime();

            int idx = 0;
            int day = (data[idx] >> 3);
            int month = (((data[idx] << 1) | (data[idx + 1] >> 7)) & 0x0f) + 1;
            int year = 2000 + (data[idx + 1] & 0x7f);

            return new DateTime(year, month, day);

        }

        /// <summary>
        /// Получить дату-время устройства
        /// </summary>
        public override DateTime GetDateTime()
        {
            // Eight registers from 0x108 must come back as exactly 16 bytes. Otherwise
            // DateTime.MinValue is returned. The fields are in the order SynchTime writes them:
            // millis in the first register, then second, minute, hour, day of week, day, month,
            // and year in the last register.
            byte[] tmpGetBuffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 0x108, 8);

            if (tmpGetBuffer == null || tmpGetBuffer.Length != 16)
                return new DateTime();

            // Reading starts at the low byte of the last register and walks backwards two bytes
            // per field. Each value is (high byte << 8) | low byte, so bytes 0x00 0x0C decode to
            // 12.
            int idx = 15;
            var year = (tmpGetBuffer[idx - 1] << 8) | tmpGetBuffer[idx];
            idx -= 2;
            var month = (tmpGetBuffer[idx - 1] << 8) | tmpGetBuffer[idx];
            idx -= 2;
            var day = (tmpGetBuffer[idx - 1] << 8) | tmpGetBuffer[idx];
            idx -= 2;
            //день недели - не нужен
            idx -= 2;
            var hour = (tmpGetBuffer[idx - 1] << 8) | tmpGetBuffer[idx];
            idx -= 2;
            var minute = (tmpGetBuffer[idx - 1] << 8) | tmpGetBuffer[idx];
            idx -= 2;
            var second = (tmpGetBuffer[idx - 1] << 8) | tmpGetBuffer[idx];
            idx -= 2;
            var millis = (tmpGetBuffer[idx - 1] << 8) | tmpGetBuffer[idx];

            DateTime dateTime;
            try
            {
                // A combination the constructor rejects, such as month 0 or millis above 999,
                // falls to the catch. The catch returns the computer's current local time, not the
                // MinValue used for a missing reply.
                dateTime = new DateTime(year, month, day, hour, minute, second, millis);
            }
            catch
            {
                dateTime = DateTime.Now;
            }

            return dateTime;
        }

        /// <summary>
        /// Включить тестовые диоды
        /// </summary>
        /// <param name="numBit">номер диода</param>
        /// <returns>успех выполнения</returns>
        public override bool SetTestDiods(int numBit)
        {
            // Writes one register at 0x011F with only bit numBit set, for example 0x0008 for
            // numBit 3. Any other diode bits in that register are written as 0. A bit number above
            // 15 is lost in the ushort cast.
            ushort addrSet = 0x011F;

            ushort[] data = new ushort[1] { (ushort)((1 << numBit)) };
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addrSet, data.Length, data) != null;
        }

        /// <summary>
        /// Looks up the register address for the setting id and reads four registers. Only an exact
        /// 8-byte reply is decoded as a 64-bit value. A missing reply or any other length returns
        /// 0.
        /// </summary>
        public override UInt64 GetUst_Int64(int idUst_)
        {
            UInt64 dwUst_ = 0;
            UInt16 AddrMb = IrisBaseUst.GetAddrSetting((IrisBaseIdUst)idUst_);
            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, AddrMb, 4);
            if (data == null) return 0;
            switch (data.Length)
            {
                case 8:
                    dwUst_ = Utility.Convert.GetDDWord(data, 0);
                    break;
            }

            return dwUst_;
        }

        /// <summary>
        /// Получить заводскую уставку
        /// </summary>
        /// <param name="idUst"></param>
        /// <returns></returns>
        public override int? GetIsUst(int idUst)
        {
            // Reads a single register at the setting's address. A normal 2-byte reply is decoded
            // as a word, and the 4-byte case applies only if the transport returns four bytes. A
            // missing reply returns null, which is distinct from a stored 0.
            int dwUst_ = 0;
            UInt16 AddrMb = IrisBaseUst.GetAddrSetting((IrisBaseIdUst)idUst);
            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, AddrMb, 1);
            if (data == null) return null;
            switch (data.Length)
            {
                case 2:
                    dwUst_ = Utility.Convert.GetWord(data[0], data[1]);
                    break;
                case 4:
                    dwUst_ = Utility.Convert.GetDWord(data, 0);
                    break;
            }

            return dwUst_;
        }

        /// <summary>
        /// получить уставки для сервисной программы
        /// </summary>
        public override int[] GetSettingsForService()
        {
            // Fills a 260-slot array indexed by setting id from three contiguous register ranges,
            // starting at 0x0300, 0x0311 and 0x03B0. Element i of each IrisBaseUst table names the
            // setting stored in register start + i. A failed read in any range returns null and
            // discards the rest. Slots not covered stay 0.
            int[] ret = new int[260];
            int indRet = 0;
            int len = 0;

            len = IrisBaseUst.s_pSETTINGS_0x0300_0x030E.Length;
            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                                            0x0300,
                                            len);
            if (data == null) return null;
            // The loop count follows the reply length, not the table length. If the reply is
            // shorter, the remaining ids keep 0.
            for (int i = 0; i < data.Length / 2; i++)
            {

                ret[(int)IrisBaseUst.s_pSETTINGS_0x0300_0x030E[i]] = Utility.Convert.GetWord(data, i * 2);


            }
            indRet += len;
            len = IrisBaseUst.s_pSETTINGS_0x0311_0x0328.Length;
            var data3 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                0x0311,
                                            len);
            if (data3 == null) return null;
            for (int i = 0; i < data3.Length / 2; i++)
            {

                // Ids of 260 or more in this table are skipped, so they never index past the
                // 260-slot array.
                if ((int)IrisBaseUst.s_pSETTINGS_0x0311_0x0328[i] < 260)
                {
                    ret[(int)IrisBaseUst.s_pSETTINGS_0x0311_0x0328[i]] = Utility.Convert.GetWord(data3, i * 2);
                }


            }
            indRet += len;
            len = IrisBaseUst.s_pSETTINGS_0x03B0_0x03BA.Length;
            var data2 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                                            0x03B0,
                                            len);
            if (data2 == null) return null;
            for (int i = 0; i < data2.Length / 2; i++)
            {
                ret[(int)IrisBaseUst.s_pSETTINGS_0x03B0_0x03BA[i]] = Utility.Convert.GetWord(data2, i * 2);
            }
            indRet += len;



            return ret;
        }

        /// <summary>
        /// Получить настройки almevik
        /// </summary>
        /// <returns>значение настройки, если ошибка - -1</returns>
        public override int GetAosTypeBind(int idx)
        {
            // Settings are kept in register pairs from 1328: the bind value at 1328 + 2 * idx and
            // the type setting in the next register. For example, idx 3 uses 1334 and 1335. A null
            // or empty reply gives -1.
            UInt16 AddrMb = (UInt16)(1328 + idx * 2);
            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, AddrMb, 1);
            if (data == null || data.Length == 0) return -1;
            return Utility.Convert.GetWord(data, 0);
        }

        public override int GetAosTypeSetting(int idx)
        {
            // Reads the second register of the pair at 1328 + 2 * idx, the one SetAosTypeSetting
            // writes. A null or empty reply gives -1.
            UInt16 AddrMb = (UInt16)(1328 + 1 + idx * 2);
            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, AddrMb, 1);
            if (data == null || data.Length == 0) return -1;
            return Utility.Convert.GetWord(data, 0);
        }

        /// <summary>
        /// Записать настройку almevik
        /// </summary>
        /// <returns>успех записи</returns>
        public override bool SetAosTypeBind(int idx, int value)
        {
            // Writes to the same address GetAosTypeBind reads. The value is cut to 16 bits. True
            // only means a reply came back.
            UInt16 AddrMb = (UInt16)(1328 + idx * 2);
            ushort[] data = { (ushort)value };
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, AddrMb, 1, data) != null;
        }

        public override bool SetAosTypeSetting(int idx, int value)
        {
            // Writes to the second register of the pair, the one GetAosTypeSetting reads. The
            // value is cut to 16 bits.
            UInt16 AddrMb = (UInt16)(1328 + 1 + idx * 2);
            ushort[] data = { (ushort)value };
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, AddrMb, 1, data) != null;
        }

        /// <summary>
        /// Получить настройки
        /// </summary>
        /// <returns>массив настроек</returns>
        public override int[] GetSettings()
        {
            // The blocks below are read in the same order as SetSettings writes them. A failed
            // LoadSettings or direct read returns null.
            int[] ret = new int[260];

            #region base
            // Each LoadSettings call reads one table's contiguous block from the address of its
            // first id. The values are stored into ret by setting id.
            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_0x0300_0x030E, ref ret)) return null;

            // The two-register value at 0x030F, which SetSettings writes from the ProgVersion
            // slot, is read directly and stored at index 16.
            var dataT = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                                                0x030F,
                                                2);
            if (dataT == null) return null;
            ret[16] = Utility.Convert.GetDWord(dataT, 0);
            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_0x0311_0x0328, ref ret)) return null;
            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_0x0311_0x03281, ref ret)) return null;
            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_0x0311_0x03282, ref ret)) return null;
            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_0x0330_0x0338, ref ret)) return null;
            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_0x0330_0x03381, ref ret)) return null;
            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_0x033C_0x0344, ref ret)) return null;
            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_0x0345_0x034D, ref ret)) return null;

            var dataT0 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                                                0x0355,
                                                2);
            if (dataT0 == null) return null;
            // MaximPercent spans two registers at 0x0355 and is read as one 32-bit value. This
            // matches the two-word write in SetSettings.
            ret[(int)IrisBaseIdUst.IRIS_BASE_ID_SET_MaximPercent] =
                            Utility.Convert.GetDWord(dataT0, 0);
            

            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_0x0357_, ref ret)) return null;

            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_0x0500_0x051f, ref ret)) return null;
          

            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_0x0370_0x037F, ref ret)) return null;

            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_PO_OSC, ref ret)) return null;

            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_0x03B0_0x03BA, ref ret)) return null;

            // This table is passed with the default width. LoadSettings itself switches to two
            // registers per id when the table starts with the btname0 id.
            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_0x03D0_0x03D4, ref ret)) return null;

            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_0x03A0_0x03A31, ref ret)) return null;

            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_0x03A0_0x03A32, ref ret)) return null;

            // A width of 2 makes each id take two registers, decoded as a 32-bit value. These are
            // the tables that SetSettings writes through SetSettingsDwords.
            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_PO_DWORDLEN, ref ret, 2)) return null;

            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_PO_DOS_DWORDLEN, ref ret, 2)) return null;
            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_PO_DO_MAT_DWORDS, ref ret, 2)) return null;
            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_380_38E_PO_OSC_DI_RESET, ref ret, 2)) return null;
            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_INDICATION_MODULE, ref ret)) return null;
            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_USER_VIEW_0x0540_0x0547, ref ret)) return null;
            if (!LoadSettings(IrisBaseUst.s_pSETTINGS_101_0x0520_0x052B, ref ret)) return null;
            #endregion

            return ret;
        }
        /// <summary>
        /// Получить коэффицинты напряжений
        /// </summary>
        /// <returns>массив настроек</returns>
        public override int[] GetVoltageColors()
        {
            // Reads as many registers as the 0x033C table has ids, starting at its first id's
            // address. The result is indexed by register offset, not by setting id. A missing
            // reply returns all zeros, not null.
            int[] ret = new int[IrisBaseUst.s_pSETTINGS_0x033C_0x0344.Length];

            UInt16 addr = IrisBaseUst.GetAddrSetting(IrisBaseUst.s_pSETTINGS_0x033C_0x0344[0]);
            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                                            addr,
                                            IrisBaseUst.s_pSETTINGS_0x033C_0x0344.Length);
            if (data != null)
            {
                for (int ind = 0; ind < data.Length / 2; ind++)
                {
                    ret[ind] = Utility.Convert.GetWord(data, ind * 2);
                }
            }
            return ret;
        }

        /// <summary>
        /// Получить коэффицинты защиты OSC, Do, Di1 ... Di3 от Umin/cosFi
        /// </summary>
        /// <returns>массив настроек</returns>
        public override int[] GetUstsCons(object objIdUst)
        {
            // The argument must be an IrisBaseIdUst array; anything else throws
            // InvalidCastException here. An empty array throws when its first id is looked up.
            IrisBaseIdUst[] idUst = (IrisBaseIdUst[])objIdUst;
            int[] res = new int[idUst.Length];

            UInt16 asMb = IrisBaseUst.GetAddrSetting(idUst[0]);
            SettingsNew[] tmpSettings = IrisBaseUst.GetSettings();

            // The register count starts at one per id, and each 4-byte setting adds one more.
            // Dummy ids and ids with no table entry count as one register. All values are read in
            // one request from the first id's address, so the ids must follow the device's
            // register order without gaps.
            int cnt = idUst.Length;

            for (int ind = 0; ind < idUst.Length; ind++)
            {
            
                if (idUst[ind] != IrisBaseIdUst.IRIS_BASE_ID_SET_dummy)
                {
                    if (tmpSettings[(int)idUst[ind]]!=null)
                    {
                        if (tmpSettings[(int)idUst[ind]].byteSize == 4)
                        {
                            cnt++;
                        }
                    }
                }
            }



            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                                                       asMb,
                                                       cnt);
            if (data == null) return null;

            // pos counts registers into the reply. For example, ids [A (2 bytes), B (4 bytes),
            // dummy] give a count of 4: A is at register 0, B at registers 1–2, and the dummy
            // skips register 3. The result is [A, B, 0].
            int pos = 0;
            for (int ind = 0; ind < idUst.Length; ind++)
            {
                if (idUst[ind] == IrisBaseIdUst.IRIS_BASE_ID_SET_dummy || tmpSettings[(int)idUst[ind]] == null)
                {
                    // A dummy or unknown id still occupies one register, so it is stepped over and
                    // its result slot stays 0.
                    pos = pos + 1;
                    continue;
                }
                else if (tmpSettings[(int)idUst[ind]].byteSize == 4)
                {
                    res[ind] = Utility.Convert.GetDWord(data, pos * 2); pos = pos + 2;
                }
                else
                {
                    res[ind] = Utility.Convert.GetWord(data[pos * 2], data[pos * 2 + 1]); pos = pos + 1;
                }
            }

            return res;
        }
        /// <summary>
        /// Получить коэффицинты защиты OSC, Do, Di1 ... Di3 от Umin/cosFi
        /// </summary>
        /// <returns>массив настроек</returns>
        public override int[] GetUstsCons(IrisBaseIdUst[] idUst)
        {
            // Works like the object overload without the cast. The same rules apply: the ids must
            // be in register order, 4-byte settings add a register, and dummy or unknown ids take
            // one register and return 0.
            int[] res = new int[idUst.Length];

            UInt16 asMb = IrisBaseUst.GetAddrSetting(idUst[0]);
            SettingsNew[] tmpSettings = IrisBaseUst.GetSettings();

            int cnt = idUst.Length;

            for (int ind = 0; ind < idUst.Length; ind++)
            {

                if (idUst[ind] != IrisBaseIdUst.IRIS_BASE_ID_SET_dummy)
                {
                    if (tmpSettings[(int)idUst[ind]] != null)
                    {
                        if (tmpSettings[(int)idUst[ind]].byteSize == 4)
                        {
                            cnt++;
                        }
                    }
                }
            }

            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                                                       asMb,
                                                       cnt);
            if (data == null) return null;

            // Byte offset is pos * 2, because each register is two bytes. A 4-byte value moves pos
            // on by two registers.
            int pos = 0;
            for (int ind = 0; ind < idUst.Length; ind++)
            {
                if (idUst[ind] == IrisBaseIdUst.IRIS_BASE_ID_SET_dummy || tmpSettings[(int)idUst[ind]] == null)
                {
                    pos = pos + 1;
                    continue;
                }
                else if (tmpSettings[(int)idUst[ind]].byteSize == 4)
                {
                    res[ind] = Utility.Convert.GetDWord(data, pos * 2); pos = pos + 2;
                }
                else
                {
                    res[ind] = Utility.Convert.GetWord(data[pos * 2], data[pos * 2 + 1]); pos = pos + 1;
                }
            }

            return res;
        }
        /// <summary>
        /// Writes a 260-slot array, indexed by setting id, back to the device in the block order
        /// GetSettings reads. Each failed write returns false at once. Blocks already written stay
        /// changed on the device.
        /// </summary>
        public override bool SetSettings(int[] data, bool isAccessSettings = true, MMBaseDevice.ACCESS_LEVEL acl = MMBaseDevice.ACCESS_LEVEL.ACL_1_WRITE)
        {
            int j = 0;
            // With isAccessSettings false, the whole 0x0300 block is written. Otherwise only its
            // last two registers are written.
            if (isAccessSettings == false)
            {
                int len = IrisBaseUst.s_pSETTINGS_0x0300_0x030E.Length;
                UInt16 addrMbmb = 0x0300;
                UInt16[] settings = new UInt16[len];
                for (int i = 0; i < settings.Length; i++)
                {
                    settings[i] = (UInt16)data[(int)IrisBaseUst.s_pSETTINGS_0x0300_0x030E[i]];
                }
                if (this.modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addrMbmb, len, settings) == null) return false;
                j += len;
            }
            else
            {
                int lenFull = IrisBaseUst.s_pSETTINGS_0x0300_0x030E.Length;
                int lenf = 2;
                int len = lenFull - lenf;
                // For a table of N ids, the start is 0x0300 + N - 2, and table entries N - 2 and N
                // - 1 are sent. For example, a 15-id table writes registers 0x030D and 0x030E.
                UInt16 addrMbmb = (UInt16)(0x0300 + len);
                UInt16[] settings = new UInt16[lenf];
                for (int i = 0; i < settings.Length; i++)
                {
                    settings[i] = (UInt16)data[(int)IrisBaseUst.s_pSETTINGS_0x0300_0x030E[len + i]];
                }
                if (this.modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addrMbmb, lenf, settings) == null) return false;
                j += IrisBaseUst.s_pSETTINGS_0x0300_0x030E.Length;
            }


            UInt16[] prCond = new UInt16[1];
            // gibridINMcond is written alone to 0x0304, which lies inside the 0x0300 block. In the
            // full path, this overwrites what the block write put there. In the access path, it is
            // written even though the rest of the block is not.
            prCond[0] = (UInt16)(data[(int)IrisBaseIdUst.IRIS_BASE_ID_SET_gibridINMcond]);

            if (this.modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                                                0x0304,
                                                1, prCond) == null) return false;

            // ProgVersion is split into two words and written at 0x030F. GetSettings reads it back
            // into index 16.
            UInt16[] dwPO = Utility.Convert.GetWords(data[(int)IrisBaseIdUst.IRIS_BASE_ID_SET_ProgVersion]);

            if (this.modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                                                0x030F,
                                                2, dwPO) == null) return false;
            j = j + 1;

            // The 0x0311 range is written as two tables, part1 and part2, each starting at its own
            // first id's address. GetSettings reads the range with a single table.
            if (!SetSettings(IrisBaseUst.s_pSETTINGS_0x0311_0x0328_part1, data)) return false;
            if (!SetSettings(IrisBaseUst.s_pSETTINGS_0x0311_0x0328_part2, data)) return false;

            if (!SetSettings(IrisBaseUst.s_pSETTINGS_0x0311_0x03281, data)) return false;
            if (!SetSettings(IrisBaseUst.s_pSETTINGS_0x0311_0x03282, data)) return false;

            if (!SetSettings(IrisBaseUst.s_pSETTINGS_0x0330_0x0338, data)) return false;
            if (!SetSettings(IrisBaseUst.s_pSETTINGS_0x0330_0x03381, data)) return false;

            if (!SetSettings(IrisBaseUst.s_pSETTINGS_0x033C_0x0344, data)) return false;
            if (!SetSettings(IrisBaseUst.s_pSETTINGS_0x0345_0x034D, data)) return false;

            // MaximPercent goes as two words to 0x0355, where GetSettings reads it as one 32-bit
            // value.
            UInt16[] MaksSet = Utility.Convert.GetWords(data[(int)IrisBaseIdUst.IRIS_BASE_ID_SET_MaximPercent]);

            if (this.modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS,
                                                0x0355,
                                                2, MaksSet) == null) return false;


            if (!SetSettings(IrisBaseUst.s_pSETTINGS_0x0357_, data)) return false;

            if (!SetSettings(IrisBaseUst.s_pSETTINGS_0x0500_0x051f, data)) return false;


            if (!isAccessSettings)
            {
                if (!SetSettings(IrisBaseUst.s_pSETTINGS_0x0370_0x037F, data)) return false;
            }
            else
            {
                // In the access path, all but the last two ids of the 0x0370 table are written
                // from 0x370. Dummy ids are sent as 0. For example, a 16-id table writes 14
                // registers, 0x370 to 0x37D.
                int lenFull = IrisBaseUst.s_pSETTINGS_0x0370_0x037F.Length;
                int lenf = lenFull - 2;
                UInt16[] settings = new UInt16[lenf];
                for (int i = 0; i < settings.Length; i++)
                {
                    if (IrisBaseUst.s_pSETTINGS_0x0370_0x037F[i] != IrisBaseIdUst.IRIS_BASE_ID_SET_dummy)
                    {
                        settings[i] = (UInt16)data[(int)IrisBaseUst.s_pSETTINGS_0x0370_0x037F[i]];
                    }
                    else
                    {
                        settings[i] = 0;
                    }
                }
                if (this.modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, 0x370, lenf, settings) == null) return false;
                j += lenf;
            }

            // PO_OSCmat's address comes from its table entry, not a fixed literal. Its value is
            // sent as two words.
            SettingsNew SetUst = IrisBaseUst.GetSetting(IrisBaseIdUst.IRIS_BASE_ID_SET_PO_OSCmat);

            UInt16[] Mats = Utility.Convert.GetWords(data[(int)IrisBaseIdUst.IRIS_BASE_ID_SET_PO_OSCmat]);

            if (this.modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, SetUst.AddrMb, 2, Mats) == null) return false;
            j = j + 1;

            if (!SetSettings(IrisBaseUst.s_pSETTINGS_PO_OSC, data)) return false;
            // The 0x03B0 block is written only when isAccessSettings is false. In the access path
            // it keeps its current device value.
            if (!isAccessSettings)
            {
                if (!SetSettings(IrisBaseUst.s_pSETTINGS_0x03B0_0x03BA, data)) return false;
            }
            // The 0x03D0 table is written with two registers per id. On reading, LoadSettings
            // chooses that width when the table starts with btname0.
            if (!SetSettingsDwords(IrisBaseUst.s_pSETTINGS_0x03D0_0x03D4, data)) return false;
            if (!SetSettings(IrisBaseUst.s_pSETTINGS_0x03A0_0x03A31, data)) return false;
            if (!SetSettings(IrisBaseUst.s_pSETTINGS_0x03A0_0x03A32, data)) return false;

            // These tables also take two registers per id, matching the width-2 loads in
            // GetSettings.
            if (!SetSettingsDwords(IrisBaseUst.s_pSETTINGS_PO_DWORDLEN, data)) return false;


            if (!SetSettingsDwords(IrisBaseUst.s_pSETTINGS_PO_DOS_DWORDLEN, data)) return false;
            if (!SetSettingsDwords(IrisBaseUst.s_pSETTINGS_PO_DO_MAT_DWORDS, data)) return false;
            if (!SetSettingsDwords(IrisBaseUst.s_pSETTINGS_380_38E_PO_OSC_DI_RESET, data)) return false;

            if (!SetSettings(IrisBaseUst.s_pSETTINGS_INDICATION_MODULE, data)) return false;

            if (!SetSettings(IrisBaseUst.s_pSETTINGS_USER_VIEW_0x0540_0x0547, data)) return false;

            if (!SetSettings(IrisBaseUst.s_pSETTINGS_101_0x0520_0x052B, data)) return false;
            return true;
        }

        /// <summary>
        /// Builds one word per id in table order and sends them all in one write at the first id's
        /// address. Dummy ids send 0 so that later registers keep their positions. Values are cut
        /// to 16 bits. An empty table throws when its first id is looked up.
        /// </summary>
        private bool SetSettings(IrisBaseIdUst[] idUsts, int[] data)
        {
            int len = idUsts.Length;
            UInt16[] settings = new UInt16[len];
            for (int i = 0; i < settings.Length; i++)
            {
                if (idUsts[i] != IrisBaseIdUst.IRIS_BASE_ID_SET_dummy)
                {
                    settings[i] = (UInt16)data[(int)idUsts[i]];
                }
                else
                {
                    settings[i] = 0;
                }
            }
            UInt16 addrMbmb = IrisBaseUst.GetAddrSetting(idUsts[0]);
            if (this.modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addrMbmb, len, settings) == null) return false;
            return true;
        }

        private bool SetSettingsDwords(IrisBaseIdUst[] idUsts, int[] data)
        {
            // Each id takes two registers, filled from GetWords in that helper's order. For
            // example, three ids give six registers. A dummy id sends two zero words.
            int len = idUsts.Length * 2;
            UInt16[] settings = new UInt16[len];
            for (int i = 0; i < idUsts.Length; i++)
            {
                if (idUsts[i] != IrisBaseIdUst.IRIS_BASE_ID_SET_dummy)
                {
                    UInt16[] dat = Utility.Convert.GetWords(data[(int)idUsts[i]]);
                    settings[i * 2] = dat[0];
                    settings[i * 2 + 1] = dat[1];
                }
                else
                {
                    settings[i * 2] = 0;
                    settings[i * 2 + 1] = 0;
                }

            }
            UInt16 addrMbmb = IrisBaseUst.GetAddrSetting(idUsts[0]);
            if (this.modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addrMbmb, len, settings) == null) return false;
            return true;
        }

        /// <summary>
        /// Same as the word-per-id SetSettings, but only the first count ids are sent. A count
        /// larger than the table throws IndexOutOfRangeException when the missing entries are read.
        /// </summary>
        private bool SetSettings1(IrisBaseIdUst[] idUsts, int[] data, int count)
        {
            int len = count;
            UInt16[] settings = new UInt16[len];
            for (int i = 0; i < settings.Length; i++)
            {
                if (idUsts[i] != IrisBaseIdUst.IRIS_BASE_ID_SET_dummy)
                {
                    settings[i] = (UInt16)data[(int)idUsts[i]];
                }
                else
                {
                    settings[i] = 0;
                }
            }
            UInt16 addrMbmb = IrisBaseUst.GetAddrSetting(idUsts[0]);
            if (this.modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addrMbmb, len, settings) == null) return false;
            return true;
        }

        /// <summary>
        /// Reads len * lenWord registers from the first id's address and decodes data.Length / 2 /
        /// lenWord values. A short reply fills fewer ids without an error. False is returned only
        /// when no reply came. For example, 5 ids at width 2 read 10 registers, and the values sit
        /// at byte offsets 0, 4, 8, 12 and 16.
        /// </summary>
        private bool LoadSettings(IrisBaseIdUst[] idUsts, ref int[] res, int lenWord = 1)
        {
            int len = idUsts.Length;
            UInt16 addrMbmb = IrisBaseUst.GetAddrSetting(idUsts[0]);
            // A table starting with btname0 is always read at two registers per id, whatever width
            // the caller passed.
            if (idUsts[0] == IrisBaseIdUst.IRIS_BASE_ID_SET_btname0)
                lenWord = 2;
            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                                            addrMbmb,
                                            len*lenWord);
            if (data == null) return false;


            for (int i = 0; i < data.Length / 2 / lenWord; i++)
            {
                // Dummy ids keep their register positions but are not stored. Their slots in res
                // keep whatever they held before.
                if (idUsts[i] != IrisBaseIdUst.IRIS_BASE_ID_SET_dummy)
                {
                    if (lenWord == 1)
                        res[((int)idUsts[i])] = Utility.Convert.GetWord(data, i * 2 * lenWord);
                    else
                        res[((int)idUsts[i])] = Utility.Convert.GetDWord(data, i * 2 * lenWord);
                }
            }
            return true;
        }
        /// <summary>
        /// Lets callers load any IrisBaseUst table into their own array, with the same addressing,
        /// width and dummy rules as LoadSettings.
        /// </summary>
        public bool GetSettingsArray(IrisBaseIdUst[] idUsts, ref int[] res, int lenWord = 1)
        {
            return LoadSettings(idUsts, ref res, lenWord);
        }
        /// <summary>
        /// Получить макс. настройки
        /// </summary>
        /// <returns></returns>
        public override int[] GetMaximetersSetting()
        {
            // Slot 0 is the two-register value at OSCmatDi's address and needs exactly 4 bytes.
            // Slots 1 to 5 are five two-register values from MAX_reset's address, 20 bytes, at
            // byte offsets 0, 4, 8, 12 and 16.
            int[] res = new int[6];
            UInt16 AddrMb = IrisBaseUst.GetAddrSetting(IrisBaseIdUst.IRIS_BASE_ID_SET_OSCmatDi);
            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, AddrMb, 2);
            if (data == null)
            {
                // A failed read returns a one-element array of 0, not null. Callers have to check
                // the length to spot the failure.
                res = new int[1];
                return res;
            }
            // A reply of unexpected length leaves these slots at 0 without reporting an error.
            if (data.Length == 4)
            {
                res[0] = Utility.Convert.GetDWord(data, 0);
            }

            AddrMb = IrisBaseUst.GetAddrSetting(IrisBaseIdUst.IRIS_BASE_ID_SET_MAX_reset);
            data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, AddrMb, 10);
            if (data == null)
            {
                res = new int[1];
                return res;
            }
            if (data.Length == 20)
            {
                for (int i = 0; i < 5; i++)
                {
                    res[1 + i] = Utility.Convert.GetDWord(data, i * 2 * 2);
                }
            }
            return res;
        }



        /// <summary>
        /// Получить уставки для быстрой настройки
        /// </summary>
        /// <returns>массив настроек</returns>
        public override int[] GetFastSettings()
        {
            // Fills only part of the 260-slot settings array: index 16 from the double word at
            // 0x30F, index 233 from register 1344, index 13 from 0x30D, the 0x0311 block by id,
            // and indexes 253–255 from three double words at 0x3D0. Any failed read returns null.
            int[] ret = new int[260];

            int len = 0;
            int ind = 0;
            byte[] data = null;




            var dataT = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 0x30F, 2);
            if (dataT == null) return null;
            ret[16] = Utility.Convert.GetDWord(dataT, 0);
            data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 1344, 1);
            if (data == null) return null;
            ret[233] = (int)Utility.Convert.GetWord(data, 0);
            data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 0x30D, 1);
            if (data == null) return null;
            ret[13] = (int)Utility.Convert.GetWord(data, 0);

            len = IrisBaseUst.s_pSETTINGS_0x0311_0x0328.Length;
            var data3 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS,
                0x0311,
                                            len);
            if (data3 == null) return null;
            for (int i = 0; i < data3.Length / 2; i++)
            {
                // Ids of 260 or more are skipped, so they stay within the array.
                if ((int)IrisBaseUst.s_pSETTINGS_0x0311_0x0328[i] < 260)
                {
                    ret[(int)IrisBaseUst.s_pSETTINGS_0x0311_0x0328[i]] = Utility.Convert.GetWord(data3, i * 2);
                }
            }
            ind += len;

            var dataT0 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 0x3D0, 6);
            // Six registers give twelve bytes, which are decoded as three 32-bit values at byte
            // offsets 0, 4 and 8. SetBluetothName writes the same six registers as name
            // characters.
            if (dataT0 == null || dataT0.Length < 12) return null;
            ret[253] = Utility.Convert.GetDWord(dataT0, 0);
            ret[254] = Utility.Convert.GetDWord(dataT0, 4);
            ret[255] = Utility.Convert.GetDWord(dataT0, 8);

            return ret;
        }
        /// <summary>
        /// Sends the same reads, in the same order and into the same indexes as the parameterless
        /// overload. Each request goes through SendRequestToPort to slave addrMb on the given port,
        /// with the same extra arguments every time.
        /// </summary>
        public override int[] GetFastSettings(ref ITransport serialPort, uint addrMb)
        {
            int[] ret = new int[260];

            int len = 0;
            int ind = 0;
            byte[] data = null;




            var dataT = modbusTransport.SendRequestToPort(ref serialPort, addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, 0x30F, 2, null, 500, 3);
            if (dataT == null) return null;
            ret[16] = Utility.Convert.GetDWord(dataT, 0);
            data = modbusTransport.SendRequestToPort(ref serialPort, addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, 1344, 1, null, 500, 3);
            if (data == null) return null;
            ret[233] = (int)Utility.Convert.GetWord(data, 0);
            data = modbusTransport.SendRequestToPort(ref serialPort, addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, 0x30D, 1, null, 500, 3);
            if (data == null) return null;
            ret[13] = (int)Utility.Convert.GetWord(data, 0);

            len = IrisBaseUst.s_pSETTINGS_0x0311_0x0328.Length;
            var data3 = modbusTransport.SendRequestToPort(ref serialPort,
                addrMb,
                MB_Functions.MB_READ_HOLDING_REGISTERS,
                                            0x0311,
                                            len,
                                            null,
                                            500,
                                            3);
            if (data3 == null) return null;
            for (int i = 0; i < data3.Length / 2; i++)
            {
                if ((int)IrisBaseUst.s_pSETTINGS_0x0311_0x0328[i] < 260)
                {
                    ret[(int)IrisBaseUst.s_pSETTINGS_0x0311_0x0328[i]] = Utility.Convert.GetWord(data3, i * 2);
                }
            }
            ind += len;

            var dataT0 = modbusTransport.SendRequestToPort(ref serialPort, addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, 0x3D0, 6, null, 500, 3);
            if (dataT0 == null || dataT0.Length < 12) return null;
            ret[253] = Utility.Convert.GetDWord(dataT0, 0);
            ret[254] = Utility.Convert.GetDWord(dataT0, 4);
            ret[255] = Utility.Convert.GetDWord(dataT0, 8);

            return ret;
        }
        public override bool SetUst(int idUstt, int val)
        {
            // Each cosFi lower bound is paired with its _v upper bound at id + 1. Before writing
            // either one, the other is read back with GetUst, and the write is refused if lower >
            // upper. For example, setting OSC_cosFi to 90 while the device holds 80 in OSC_cosFi_v
            // returns false and sends nothing. Equal values pass.
            IrisBaseIdUst idUst = (IrisBaseIdUst)idUstt;
            switch (idUst)
            {
                case IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_cosFi:
                case IrisBaseIdUst.IRIS_BASE_ID_SET_DO_cosFi:
                case IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_cosFi:
                case IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_cosFi:
                case IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_cosFi:
                    {
                        var valPr = val;
                        // If the read fails, GetUst returns -1. A new lower bound of 0 or more is
                        // then refused.
                        var valNi = GetUst((int)idUst + 1);
                        if (valPr > valNi)
                        {
                            return false;
                        }
                        break;
                    }
                case IrisBaseIdUst.IRIS_BASE_ID_SET_OSC_cosFi_v:
                case IrisBaseIdUst.IRIS_BASE_ID_SET_DO_cosFi_v:
                case IrisBaseIdUst.IRIS_BASE_ID_SET_DO_1_cosFi_v:
                case IrisBaseIdUst.IRIS_BASE_ID_SET_DO_2_cosFi_v:
                case IrisBaseIdUst.IRIS_BASE_ID_SET_DO_3_cosFi_v:
                    {
                        var valPr = GetUst((int)idUst - 1);
                        var valNi = val;
                        if (valPr > valNi)
                        {
                            return false;
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            // The value is split into words, and the register count is the setting's byteSize
            // divided by two. A 2-byte setting therefore sends only the first word of data, and a
            // 4-byte setting sends both.
            ushort[] data = Utility.Convert.GetDWord(val);
            UInt16 AddrMb = IrisBaseUst.GetAddrSetting(idUst);
            var lenForSend = IrisBaseUst.GetSetting(idUstt);
            int cnt = (int)lenForSend.byteSize >> 1;
            var tmpSend = modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, AddrMb, cnt, data);
            //индикация залочена - уставка не применена
            if (tmpSend != null && tmpSend.Length >= 3 && tmpSend[0] == 0xff && tmpSend[1] == 0xff && tmpSend[2] == 0x80)
            {
                return false;
            }
            // Apart from the locked-indication reply above, any non-null reply counts as success.
            return tmpSend != null;
        }

        public override int GetFirmWareSlot()
        {
            // Reads the slot number from register 0x0222. -1 means no reply.
            UInt16 addr = 0x0222;
            var ret = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 1);
            if (ret == null) return -1;

            return (int)Utility.Convert.GetWord(ret, 0);
        }

        public override bool SetBluetothName(string val)
        {
            // The name is cut to 12 bytes and padded with zero bytes. It is encoded with the
            // system default code page.
            byte[] tmp = new byte[12];
            byte[] nameBytes = Encoding.Default.GetBytes(val);
            Array.Copy(nameBytes, tmp, Math.Min(tmp.Length, nameBytes.Length));
            UInt16 addrMb = 0x3D0;

            //замена символов
            UInt16[] data = new ushort[6];
            // The bytes of each pair are swapped into a word, with byte 1 passed first. For
            // example, for the name "AB", data[0] is GetWord('B', 'A'). The six words go to 0x3D0
            // to 0x3D5.
            data[0] = Utility.Convert.GetWord(tmp[1], tmp[0]);
            data[1] = Utility.Convert.GetWord(tmp[3], tmp[2]);
            data[2] = Utility.Convert.GetWord(tmp[5], tmp[4]);
            data[3] = Utility.Convert.GetWord(tmp[7], tmp[6]);
            data[4] = Utility.Convert.GetWord(tmp[9], tmp[8]);
            data[5] = Utility.Convert.GetWord(tmp[11], tmp[10]);

            var ret = modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addrMb, data.Length, data);
            //индикация залочена - уставка не применена
            if (ret != null && ret.Length >= 3 && ret[0] == 0xff && ret[1] == 0xff && ret[2] == 0x80)
            {
                return false;
            }
            return ret != null;
        }

        /// <summary>
        /// Установить доступ к файловой системе
        /// </summary>
        public override bool SetAccessAll(bool isSpec = false)
        {
            // Writes the fixed value 0x80f7 to 0x12A. With isSpec set, the write goes through
            // SendRequestAddr249 with the arguments 1000 and 3. The reply is ignored in both
            // paths, so true is returned even when the device did not answer.
            ushort addr = 0x12A;
            ushort[] req = new ushort[1]
            {
                0x80f7
            };

            if (isSpec)
            {
                modbusTransport.SendRequestAddr249(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, req.Length, req, 1000, 3);
            }
            else
            {
                modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, req.Length, req);
            }

            return true;
        }
        public override byte? GetAccess()
        {
            ushort addr = 0x129;
            byte[] tmp = null;

            // Up to two attempts: the second read runs only if the first returned null.
            for (int i = 0; i < 2; i++)
            {
                if (tmp == null) tmp = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 1);
            }

            if (tmp == null) return null;
            // Only the second byte of register 0x129 is returned. The first byte is dropped.
            return tmp[1];
        }
        /// <summary>
        /// Обновить ПО стм в ручную
        /// </summary>
        public override bool UpdatePOStm()
        {
            // Several methods write a single code to register 1 and differ only in that code. They
            // are PuskOscill 1, OnBle 2, ResetMaxim 4, RestartDevice, UpdatePOEsp and
            // ReloadRequest 5, DeleteAllOscill 6, SaveTableCalibr 7, RecoveryFactoryTableCalibr 8,
            // RecoveryDefaultUst 9, ApplyConnectionSettings 11, ResetTechRegistration 17 and this
            // method 21. Here the reply is ignored and true is always returned.
            ushort addr = 1;
            ushort[] req = new ushort[1]
            {
                21
            };
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, req.Length, req);
            return true;
        }

        /// <summary>
        /// Обновить ПО есп в ручную
        /// </summary>
        public override bool UpdatePOEsp()
        {
            // Sends code 5 to register 1, the same register and value as ReloadRequest and
            // RestartDevice. The reply is ignored.
            ushort addr = 1;
            ushort[] req = new ushort[1]
            {
                5
            };
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, req.Length, req);
            return true;
        }

        /// <summary>
        /// Переинициализировать связь
        /// </summary>
        public override bool ReloadRequest()
        {
            // Also sends code 5 to register 1. True is returned whether or not the device
            // answered.
            ushort addr = 1;
            ushort[] req = new ushort[1]
            {
                5
            };
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, req.Length, req);
            return true;
        }

        public override bool SynchTime(DateTime dateTime, TimeZoneInfo timeZone)
        {
            // Writes nine registers from 0x108: millis, second, minute, hour, day of week, day,
            // month, year, then the zone offset in minutes. GetDateTime reads the first eight back
            // in the same order.
            ushort addr = 0x108;
            ushort[] date = new ushort[9];
            int ind = 0;

            date[ind++] = (ushort)dateTime.Millisecond;
            date[ind++] = (ushort)dateTime.Second;
            date[ind++] = (ushort)dateTime.Minute;
            date[ind++] = (ushort)dateTime.Hour;
            // DayOfWeek counts Sunday as 0, so the device receives Sunday as 1 and Saturday as 7.
            date[ind++] = (ushort)(((int)dateTime.DayOfWeek) + 1);
            date[ind++] = (ushort)(dateTime.Day);
            date[ind++] = (ushort)(dateTime.Month);
            date[ind++] = (ushort)(dateTime.Year);
            // BaseUtcOffset does not include daylight saving. A negative offset wraps in the
            // ushort cast, so -300 minutes is sent as 65236.
            date[ind++] = (ushort)timeZone.BaseUtcOffset.TotalMinutes;

            // dateTime is sent as given, without converting its Kind. The reply is ignored and
            // true is returned.
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, date.Length, date);

            return true;
        }

        public override byte[] ReadTime()
        {
            ushort addr = 0x108;
            // Returns the raw reply of the nine time registers, including the zone word, or null.
            // No decoding is done here.
            return modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 9);
        }

        /// <summary>
        /// Получить сигналы самодиагностики
        /// </summary>
        public override bool[] GetSignalssSelfDiagnostic()
        {
            ushort addr = 912;
            // Reads two registers, four bytes, at 912 and maps bit positions to COUNT_SIGN_DIAG
            // flags.
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 2);
            if (data == null) return null;
            bool[] ret = new bool[COUNT_SIGN_DIAG];
            int ind = 0;
            int min = 0;
            // min walks the bit numbers, and ind advances only for bits that are kept. Bits 3, 4,
            // 9, 10 and 11 are skipped, so the 17 flags come from bits 0 to 21.
            for (ind = 0; ind < COUNT_SIGN_DIAG; min++)
            {
                int tmpInd = min / 8;
                // The byte index is swapped within each register: bits 0–7 come from data[1], bits
                // 8–15 from data[0], and bits 16–23 from data[3]. This is because a Modbus
                // register arrives high byte first, so bit 0 of a register is in its second byte.
                tmpInd = (tmpInd % 2) == 1 ? (tmpInd - 1) : (tmpInd + 1);
                if (min == 3 || min == 4 || min == 9 || min == 10 || min == 11)
                {
                    continue;
                }

                ret[ind] = (data[tmpInd] & (1 << (min % 8))) > 0;
                ind++;
            }
            return ret;
        }

        /// <summary>
        /// Получить значение дискретных входов
        /// </summary>
        /// <returns>массив состояний входов</returns>
        public override bool[] GetDI()
        {
            bool[] ret = new bool[COUNT_DI];

            int addr = 0x130;
            // Fifteen inputs fit in one register at 0x130.
            int len = (int)Math.Ceiling(COUNT_DI / 16.0);
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, len);
            if (data == null) return null;
            int datar = Utility.Convert.GetWord(data, 0);
            for (int i = 0; i < COUNT_DI; i++)
            {
                // Input i is bit i of the register word. For example, 0x0005 marks inputs 0 and 2
                // as on.
                ret[i] = (datar & (1 << i)) > 0;
            }

            return ret;
        }

        /// <summary>
        /// Получить значение дискретных выходов
        /// </summary>
        /// <returns>массив состояний выходов</returns>
        public override bool[] GetDO()
        {
            bool[] ret = new bool[COUNT_DO];


            // One register at 0x131 holds the outputs. The reply passes through GetByteModbus, and
            // then output i is read from bit i % 8 of byte i / 8.
            int addr = 0x131;
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, (int)Math.Ceiling(COUNT_DO / 16.0));
            if (data == null) return null;
            data = Utility.Convert.GetByteModbus(data);
            for (int i = 0; i < COUNT_DO; i++)
            {
                int dataInd = i / 8;
                ret[i] = (data[dataInd] & (1 << (i % 8))) > 0;
            }
            return ret;
        }

        /// <summary>
        /// записать состояние дискретных выходов
        /// </summary>
        /// <param name="numDo">номер выхода 0-7 (если есть)</param>
        /// <param name="val">сотояние 1/0 - вкл/выкл</param>
        public override void SetDo(int numDo, bool val)
        {
            // Writes to 0x131, the register GetDO reads. The written word carries only bit numDo.
            int addr = 0x131;
            int data = 0;
            if (val) //Значимым является только 1
            {
                data = (0x1 << numDo);
                UInt16[] req = new UInt16[1]
                {
                (UInt16)data
                };
                modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, (UInt16)addr, 1, req);
            }
        }


        /// <summary>
        /// First writes bit numDo to 0x132. When val is false, it also writes the same bit to 0x131
        /// through SetDo(numDo, true). For numDo 0, both writes send 0x0001. When val is true, only
        /// 0x132 is written.
        /// </summary>
        public override void SetDoExt(int numDo, bool val)
        {
            int addr = 0x132;
            UInt16[] req = new UInt16[1]
            {
                (UInt16)((0x1 << numDo))
            };
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, (UInt16)addr, req.Length, req);

            if (!val) this.SetDo(numDo, true);
        }


        public override bool GetProcessPuskOscill()
        {
            // Reads register 0x200. Only the second byte is tested, so any nonzero value there
            // gives true. A missing reply gives false.
            int addr = 1 + 0x1FF;
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, 1);
            if (data == null) return false;
            return data[1] != 0;
        }


        public override int GetResUpdateEsp32()
        {
            // Returns the second byte of register 0x220 as a status value, or -1 when there is no
            // reply.
            int addr = 0x220;
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, 1);
            if (data == null) return -1;



            return (int)data[1];
        }


        public override byte GetResUpdateStm32()
        {
            // Returns the second byte of register 0x4000. A missing reply gives 0, so 0 does not
            // tell a failed read from a stored zero.
            int addr = 0x4000;
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, 1);
            if (data == null) return 0;

            return data[1];
        }
        public override byte GetResUpdateGD()
        {
            // Reads the same register and byte as GetResUpdateStm32, with the same 0 on failure.
            int addr = 0x4000;
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, 1);
            if (data == null) return 0;

            return data[1];
        }
        /// <summary>
        /// Получить значение флагов пороговых органов от ацп
        /// </summary>
        /// <param name="cosFiBlock">флаги блокировки косинуса</param>
        public bool[] GetPO(out int cosFiBlock)
        {
            // Fills 76 flags in four groups of 19. Group 0 comes from registers 0x140 and 0x142,
            // read separately and joined; 0x141 and 0x143 belong to GetPOOsc. cosFiBlock is set to
            // 0 first, so it holds 0 whenever the method returns null.
            bool[] ret = new bool[19 * 4];
            cosFiBlock = 0;
            int addr = 0x140;
            int addrAdd = addr + 2;

            var dataTmp = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, 1);
            var dataTmpAdd = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addrAdd, 1);
            if (dataTmp == null || dataTmpAdd == null) return null;
            var data = dataTmp.Concat(dataTmpAdd).ToArray();
            if (data == null) return null;
            data = Utility.Convert.GetByteModbus(data);
            for (int i = 0; i < 19; i++)
            {
                int dataInd = i / 8;
                ret[i] = (data[dataInd] & (1 << (i % 8))) > 0;
            }

            // Seven registers from 0x144 hold the three remaining groups in two registers each,
            // plus the final register, 0x14A.
            var dataExt = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 0x144, 7);
            if (dataExt == null) return null;
            // cosFiBlock is taken from the last two bytes, register 0x14A, before the reply is
            // reordered. This is the same register GetCosFiBlockReason reads.
            cosFiBlock = (int)Utility.Convert.GetWord(dataExt, dataExt.Length - 2);
            dataExt = Utility.Convert.GetByteModbus(dataExt);
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 19; j++)
                {
                    // Each group takes four bytes. For example, group index 1 and flag 10 use byte
                    // 4 + 1 = 5, bit 2, and set ret[2 * 19 + 10] = ret[48].
                    int dataInd = i * 4 + j / 8;
                    ret[(i + 1) * 19 + j] = (dataExt[dataInd] & (1 << (j % 8))) > 0;
                }
            }
            return ret;
        }
        /// <summary>
        /// Получить причину блокировки косинуса
        /// </summary>
        /// <returns></returns>
        public int GetCosFiBlockReason()
        {
            //Код причины
            int ret = 0;
            // Reads register 0x14A. A missing reply, or one that is not exactly two bytes, gives
            // 0.
            var cosReason1 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 0x14A, 1);
            if (cosReason1 != null && cosReason1.Length == 2)
            {
                ret = (int)Utility.Convert.GetWord(cosReason1, 0);
            }
            return ret;
        }

        /// <summary>
        /// Получить значение флагов пороговых органов от ацп
        /// </summary>
        public override bool[] GetPOOsc()
        {
            // Reads registers 0x141 and 0x143 separately and joins them. After GetByteModbus, flag
            // i is bit i % 8 of byte i / 8, for 19 flags.
            bool[] ret = new bool[19];
            int addr = 0x141;
            int addrAdd = addr + 2;

            var dataTmp = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, 1);
            var dataTmpAdd = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addrAdd, 1);
            if (dataTmp == null || dataTmpAdd == null) return null;
            var data = dataTmp.Concat(dataTmpAdd).ToArray();

            if (data == null) return null;
            data = Utility.Convert.GetByteModbus(data);
            for (int i = 0; i < 19; i++)
            {
                int dataInd = i / 8;
                ret[i] = (data[dataInd] & (1 << (i % 8))) > 0;
            }
            return ret;
        }

        /// <summary>
        /// Получить значение флаг срабатывания последнего особого режима
        /// </summary>
        public override bool[] GetFlagOscPO()
        {
            bool[] ret = new bool[19];
            int addr = 0x380;
            // Nineteen flags need two registers from 0x380. Flag i is read from bit i % 8 of byte
            // i / 8 after GetByteModbus.
            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, (int)Math.Ceiling(19 / 16.0));
            data = Utility.Convert.GetByteModbus(data);
            if (data == null) return null;
            for (int i = 0; i < 19; i++)
            {
                int dataInd = i / 8;
                ret[i] = (data[dataInd] & (1 << (i % 8))) > 0;
            }
            return ret;
        }
        /// <summary>
        /// Получить необработанную маску флагов срабатывания последнего особого режима
        /// </summary>
        public override byte[] GetMaskFlagOscPO()
        {
            int addr = 0x380;
            // Returns the raw four bytes from 0x380 that SetOscPoFlags uses as the current mask.
            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, (int)Math.Ceiling(19 / 16.0));
            if (data == null) return null;

            return data;
        }


        /// <summary>
        /// Получить значение флага последнего срабатывания по уровню
        /// </summary>
        public override bool[] GetFlagPO()
        {
            bool[] ret = new bool[19];
            int addr = 0x384;
            // Same layout as GetFlagOscPO, read from 0x384.
            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, (int)Math.Ceiling(19 / 16.0));
            data = Utility.Convert.GetByteModbus(data);
            if (data == null) return null;
            for (int i = 0; i < 19; i++)
            {
                int dataInd = i / 8;
                ret[i] = (data[dataInd] & (1 << (i % 8))) > 0;
            }
            return ret;
        }
        /// <summary>
        /// Получить необработанную маску флагов срабатывания последнего срабатывания по уровню
        /// </summary>
        public override byte[] GetMaskFlagPO()
        {
            int addr = 0x384;
            // Returns the raw four bytes from 0x384 that SetPoFlags uses as the current mask.
            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, (int)Math.Ceiling(19 / 16.0));
            if (data == null) return null;

            return data;
        }

        /// <summary>
        /// Записать состояние ухудшений
        /// </summary>
        /// <param name="numDo">маска ухудшений</param>
        public override void SetPoFlag(int numDo, bool val)
        {
            int addr = 0x384;
            // The value is sent as one single-register write to the register that holds the flag:
            // 0x384 for flags 0 to 15, 0x385 for 16 and up. Only set bits are sent, and false
            // sends 0.
            int lng = (int)Math.Floor(numDo / 16.0);
            UInt16[] data = new UInt16[1];
            if (val)
            {
                // For example, flag 17 set to true writes 0x0002 to register 0x385.
                data[0] = (UInt16)(0x1 << (numDo % 16));
            }
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, (UInt16)(addr + lng), data.Length, data);
        }
        /// <summary>
        /// Записать состояние ухудшений мaска редактирования, значения индикации
        /// </summary>
        /// <param name="maskEdit">маска редактирования</param>
		/// <param name="maskVal">маска значения</param>	
        public override void SetPoFlags(bool[] maskEdit, bool[] maskVal)
        {
            // Read-modify-write: the current mask is read, only bits whose maskEdit entry is true
            // are changed, and two registers are written back from 0x384. Both arrays need at
            // least 19 entries. If the mask read fails, nothing is written and the caller is not
            // told.
            int addr = 0x384;
            var mskPrev = GetMaskFlagPO();
            if (mskPrev == null) return;
            int masksCurr = Utility.Convert.GetDWord(mskPrev, 0);
            for (int i = 0; i < 19; i++)
            {
                if (maskEdit[i])
                {
                    if (!maskVal[i])
                    {
                        masksCurr &= ~(1 << (i));
                    }
                    else
                    {
                        // For example, a current mask 0x00000005 with bit 0 edited to false and
                        // bit 3 edited to true becomes 0x0000000C.
                        masksCurr |= (1 << (i));
                    }
                }

            }

            var masksCurrWords = Utility.Convert.GetWords((uint)masksCurr);
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, (UInt16)addr, masksCurrWords.Length, masksCurrWords);
        }
            
        /// <summary>
        /// Записать состояние защит ОСЦ
        /// </summary>
        /// <param name="numDo">маска ухудшений</param>
        public override void SetOscPoFlag(int numDo, bool val)
        {
            int addr = 0x380;
            // This works the same way as SetPoFlag but writes from 0x380.
            int lng = (int)Math.Floor(numDo / 16.0);
            UInt16[] data = new UInt16[1];
            if (val)
            {
                // For example, flag 3 set to true writes 0x0008 to register 0x380.
                data[0] = (UInt16)(0x1 << (numDo % 16));
            }
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, (UInt16)(addr + lng), data.Length, data);
        }
        /// <summary>
        /// Записать состояние защит ОСЦ маска редактирования, значения индикации
        /// </summary>
        /// <param name="maskEdit">маска редактирования</param>
        /// <param name="maskVal">маска значения</param>	
        public override void SetOscPoFlags(bool[] maskEdit, bool[] maskVal)
        {
            // The same read-modify-write as SetPoFlags, on the mask at 0x380 read through
            // GetMaskFlagOscPO.
            int addr = 0x380;
            var mskPrev = GetMaskFlagOscPO();
            if (mskPrev == null) return;
            int masksCurr = Utility.Convert.GetDWord(mskPrev, 0);
            for (int i = 0; i < 19; i++)
            {
                if (maskEdit[i])
                {
                    if (!maskVal[i])
                    {
                        masksCurr &= ~(1 << (i));
                    }
                    else
                    {
                        masksCurr |= (1 << (i));
                    }
                }

            }

            var masksCurrWords = Utility.Convert.GetWords((uint)masksCurr);
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, (UInt16)addr, masksCurrWords.Length, masksCurrWords);
        }

        /// <summary>
        /// Получить максиметр
        /// </summary>
        /// <param name="numMaxim">номер макс.</param>
        /// <returns>масиметр, если ошибка - null</returns>
        public override Maximetr GetMaximetr(int numMaxim)
        {
            // Each maximeter is 16 bytes, eight registers, so the address is ADDR_MAXIM + numMaxim
            // * 8. For example, maximeter 2 starts at 376. The Maximetr constructor parses the
            // reply from offset 0.
            int addr = (int)(ADDR_MAXIM + numMaxim * 16 / 2);
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, 8);
            if (data == null) return null;
            return new Maximetr(data, 0);
        }

        /// <summary>
        /// Получить все максиметры
        /// </summary>
        /// <returns>коллекция максиметров, если ошибка - null</returns>
        public override List<Maximetr> GetMaximetrs()
        {
            List<Maximetr> res = new List<Maximetr>();

            int addr = ADDR_MAXIM;
            // 112 registers are 224 bytes, fourteen 16-byte records read in one request from
            // ADDR_MAXIM. Record i starts at byte i * 16.
            int length = 112;

            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, length);

            if (data == null) return null;
            for (int i = 0; i < (14); i++)
            {
                Maximetr tmp = new Maximetr(data, (int)(i * 16));

                res.Add(tmp);
            }


            return res;
        }

        /// <summary>
        /// Получить значение АЦП
        /// </summary>
        /// <param name="numAos">номер канала</param>
        /// <returns>значение канала</returns>
        public override float GetAOSAdc(int numAos)
        {
            // Each channel holds a float in two registers from 0x200, so channel 3 starts at
            // 0x206. A missing reply gives 0.0, the same as a real zero.
            UInt16 addr = (UInt16)(0x200 + (numAos * 4) / 2);
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 2);
            if (data == null) return 0.0F;

            // The two bytes of each register are swapped, so b0 b1 b2 b3 becomes b1 b0 b3 b2
            // before BitConverter.ToSingle reads the float in the machine's byte order.
            for (int i = 0; i < 2; i++)
            {
                int tmpInd = i * 2;
                byte tmp = data[tmpInd];
                data[tmpInd] = data[tmpInd + 1];
                data[tmpInd + 1] = tmp;
            }
            return BitConverter.ToSingle(data, 0);
        }

        /// <summary>
        /// Получить значение АЦП всех каналов
        /// </summary>
        /// <returns>значения всех каналов</returns>
        public override float[] GetAOSAdc()
        {
            float[] res = new float[COUNT_ADC];

            // Sends one request per channel. A failed channel shows up only as 0.0 in its slot.
            for (int i = 0; i < COUNT_ADC; i++)
            {
                res[i] = GetAOSAdc(i);
            }

            return res;
        }

        /// <summary>
        /// Получить вторичное значение 
        /// </summary>
        /// <param name="numAos">номер канала</param>
        /// <returns>значение канала</returns>
        public override float GetAOSSecondary(int numAos, int baseAddr)
        {
            // The channel float sits at baseAddr + numAos * 2 and is decoded by
            // Utility.Convert.GetFloat, without the manual byte swap used in GetAOSAdc.
            UInt16 addr = (UInt16)(baseAddr + (numAos * 4) / 2);

            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 2);
            if (data == null) return 0.0F;

            return Utility.Convert.GetFloat(data, 0);
        }

        /// <summary>
        /// Получить вторичные значения всех каналов
        /// </summary>
        /// <returns>массив вторичных значений всех каналов</returns>
        public override float[] GetAOSSecondary()
        {
            UInt16 startAddr = 0x700;
            float[] val = new float[58];


            // Reads 58 floats, 116 registers, from 0x700 in one request. Value i is at byte offset
            // i * 4. Any failure returns null.
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, startAddr, 58 * 2);
            if (data == null) return null;

            for (int i = 0; i < 58; i++)
            {
                val[i] = Utility.Convert.GetFloat(data, i * 4);
            }
            return val;
        }

        public override float[] GetAOSPowerSecondary()
        {
            // Sends three separate reads at 0x746, 0x748 and 0x74A. These are values 35 to 37 of
            // the block GetAOSSecondary reads from 0x700.
            UInt16 startAddr = 0x746;
            float[] val = new float[3];
            for (int i = 0; i < 3; i++)
            {
                val[i] = GetAOSSecondary(i, startAddr);
            }
            return val;
        }

        /// <summary>
        /// Получить первичное значение 
        /// </summary>
        /// <param name="numAos">номер канала</param>
        /// <returns>значение канала</returns>
        public override float GetAOSPrimary(int numAos, int baseAddr)
        {
            UInt16 addr = (UInt16)(baseAddr + (numAos * 4) / 2);

            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 2);
            if (data == null) return 0.0F;

            return Utility.Convert.GetFloat(data, 0);
        }

        /// <summary>
        /// Получить первичные значения всех каналов
        /// </summary>
        /// <returns>массив первичных значений всех каналов</returns>
        public override float[] GetAOSPrimary()
        {
            UInt16 startAddr = 0x680;
            float[] val = new float[58];


            // Reads 58 floats from 0x680 in one request, with the same layout as the secondary
            // block. A missing reply gives null.
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, startAddr, 58 * 2);

            if (data == null) return null;

            for (int i = 0; i < 58; i++)
            {
                val[i] = Utility.Convert.GetFloat(data, i * 4);
            }
            return val;
        }
        /// <summary>
        /// Получить границы счётчика активной и реактивной энергии
        /// </summary>
        /// <returns></returns>
        public override ulong[] GetCounterPrimary()
        {
            UInt16 startAddr = 0x0800;
            ulong[] val = new ulong[6];

            // Twenty-four registers are 48 bytes, six 64-bit counters at byte offsets 0, 8, 16 and
            // onward.
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, startAddr, 6 * 4);

            if (data == null) return null;

            for (int i = 0; i < 6; i++)
            {
                val[i] = Utility.Convert.GetDDWord(data, i * 8);
            }
            return val;
        }


        public override int GetTypeRukzak()
        {
            // Reads register 1334. A missing or empty reply gives 0.
            UInt16 addr = 1334;
            var ret = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 1);
            if (ret == null || ret.Length == 0) return 0;

            return (int)Utility.Convert.GetWord(ret, 0);
        }

        public override bool GetTypeRukzakAuto(ref int rukzType)
        {
            // Reads register 594 and reports success separately, so a returned type of 0 is a real
            // value. On failure, rukzType is left unchanged.
            UInt16 addr = 594;
            var ret = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 1);
            if (ret == null || ret.Length == 0) return false;

            rukzType = (int)Utility.Convert.GetWord(ret, 0);
            return true;
        }

        /// <summary>
        /// Получить первичные значения активной и реактивной мощности двух первых каналов
        /// </summary>
        /// <returns></returns>
        public override float[] GetAOSPowerPrimary()
        {
            // Sends four separate reads from 0x6C6. These are values 35 to 38 of the 0x680 primary
            // block.
            UInt16 startAddr = 0x6C6;

            float[] val = new float[4];
            for (int i = 0; i < 4; i++)
            {
                val[i] = GetAOSPrimary(i, startAddr);
            }
            return val;
        }
        /// <summary>
        /// Получить первичное значение частоты первого канала
        /// </summary>
        /// <returns></returns>
        public override float GetAOSFreqPrimary()
        {
            // 0x68C is 12 registers past 0x680, which is value 6 of the primary block.
            UInt16 startAddr = 0x68C;

            return GetAOSPrimary(0, startAddr);
        }

        /// <summary>
        /// получить состояния бинарных входов сигналов
        /// </summary>
        /// <returns>состояния входов</returns>
        public override bool[] GetBOS()
        {
            bool[] ret = new bool[COUNT_BOS];
            int addr = 0x134;
            // Eleven signals fit in one register at 0x134. Bits 0–7 come from the first reply byte
            // and bits 8–10 from the second, without the GetByteModbus step used for outputs.
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, (int)Math.Ceiling(COUNT_BOS / 16.0));
            if (data == null)
                return null;
            for (int i = 0; i < COUNT_BOS; i++)
            {
                int dataInd = i / 8;
                ret[i] = (data[dataInd] & (1 << (i % 8))) > 0;
            }

            return ret;
        }

        /// <summary>
        /// получить состояния дисплейных диодов
        /// </summary>
        /// <returns>состояния диодов</returns>
        public override bool[] GetDiods()
        {
            bool[] ret = new bool[COUNT_DIODS];
            int addr = 0x135;
            // Six diodes fit in one register at 0x135, all taken from the first reply byte.
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, (int)Math.Ceiling(COUNT_DIODS / 16.0));
            if (data == null)
                return null;
            for (int i = 0; i < COUNT_DIODS; i++)
            {
                int dataInd = i / 8;
                ret[i] = (data[dataInd] & (1 << (i % 8))) > 0;
            }

            return ret;
        }

        /// <summary>
        /// получить состояния бинарных входных сигналов
        /// </summary>
        /// <returns>состояния входных бинарных сигналов</returns>
        public override bool[] GetBIS()
        {
            bool[] ret = new bool[COUNT_BIS];
            int addr = 0x137;
            // Twenty-four signals need two registers from 0x137. Signal i is bit i % 8 of byte i /
            // 8, so only the first three bytes are used.
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, (int)Math.Ceiling(COUNT_BIS / 16.0));
            if (data == null)
                return null;
            for (int i = 0; i < COUNT_BIS; i++)
            {
                int dataInd = i / 8;
                ret[i] = (data[dataInd] & (1 << (i % 8))) > 0;
            }
            return ret;
        }

        /// <summary>
        /// Получить настройки каналов
        /// </summary>
        /// <returns>Массив характеристик каналов АЦП</returns>
        public override AdcChanelsData[] GetAdcChanelsData()
        {
            AdcChanelsData[] ret = new AdcChanelsData[COUNT_ADC];
            for (int i = 0; i < COUNT_ADC; i++)
            {
                ret[i] = new AdcChanelsData();
                // The new object is replaced by GetAdcChanelData's result, so a channel whose read
                // failed leaves null in its slot.
                ret[i] = GetAdcChanelData(i);
            }
            return ret;
        }
        /// <summary>
        /// Получить настройки канала
        /// </summary>
        /// <returns>Массив характеристик каналов АЦП</returns>
        public override AdcChanelsData GetAdcChanelData(int numAos)
        {
            AdcChanelsData ret = new AdcChanelsData();
            // Each channel has a 96-register data block from 0x1100, so channel 2 starts at
            // 0x11C0. Only the first five floats are decoded: the constant part, the first
            // harmonic's value and angle, and the ADC minimum and maximum.
            int addr = StartAddrAosData + numAos * LengthOneData;
            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)(addr), LengthOneData);
            if (data == null)
                return null;

            ret.constVal = Utility.Convert.GetFloat(data, 0);
            var gaz = new Garmonica();
            gaz.curVal = Utility.Convert.GetFloat(data, 4);
            gaz.ugol = Utility.Convert.GetFloat(data, 8);
            ret.garmonicas[0] = gaz;
            ret.AdcMinVal = Utility.Convert.GetFloat(data, 12);
            ret.AdcMaxVal = Utility.Convert.GetFloat(data, 16);

            return ret;
        }

        public override byte[] get4toto()
        {
            // Returns the raw reply of register 0x1000, or null.
            UInt16 addr = 0x1000;
            return modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 1);
        }

        /// <summary>
        /// Получить главный коэффициент АЦП
        /// </summary>
        /// <param name="numAos">номер канала</param>
        /// <returns>главный коэффициент</returns>
        public override float GetKoef(int numAos)
        {
            // Each channel has a 256-register settings block from 0x14E0, so channel 1 starts at
            // 0x15E0. The main coefficient is the float in its first two registers. A missing
            // reply gives 0.
            UInt16 addr = (UInt16)(StartAddrAosSettings + numAos * LengthOneSetting);
            byte[] buff = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 2);

            float ret = 0;

            if (buff != null)
            {
                ret = Utility.Convert.GetFloat(buff, 0);
            }
            return ret;
        }

        /// <summary>
        /// Получить заводскую уставку
        /// </summary>
        /// <param name="idUst"></param>
        /// <returns></returns>
        public override object GetUstObj(int idUst)
        {
            UInt32 dwUst_ = 0;
            SettingsNew tmpUst = IrisBaseUst.GetSetting(idUst);
            // Reads byteSize / 2 registers at the setting's address. A 4-byte setting returns a
            // boxed 32-bit int and a 2-byte setting a boxed word. A missing reply returns boxed
            // -1, and any other size returns a boxed UInt32 0, so the boxed type varies.
            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, tmpUst.AddrMb, (int)tmpUst.byteSize / 2);
            if (data == null) return -1;
            switch (tmpUst.byteSize)
            {
                case 4:
                    return Utility.Convert.GetDWord(data, 0);
                case 2:
                    return Utility.Convert.GetWord(data, 0);
            }

            return dwUst_;
        }


        /// <summary>
        /// Получить заводскую уставку
        /// </summary>
        /// <param name="idUst"></param>
        /// <returns></returns>
        public override int GetUst(int idUst)
        {
            int dwUst_ = 0;
            SettingsNew tmpUst = IrisBaseUst.GetSetting(idUst);
            // Same read as GetUstObj, returned as an int. -1 means no reply, and SetUst relies on
            // this value in its bound checks.
            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, tmpUst.AddrMb, (int)tmpUst.byteSize / 2);
            if (data == null) return -1;
            switch (tmpUst.byteSize)
            {
                case 4:
                    dwUst_ = Utility.Convert.GetDWord(data, 0);
                    break;
                case 2:
                    dwUst_ = Utility.Convert.GetWord(data, 0);
                    break;
            }

            return dwUst_;
        }

        public object GetUstObj(ref ITransport serialPort, uint addrMb, int idUst)
        {
            // Always reads one register and returns its word as a boxed int, whatever size the
            // setting has. -1 means no reply.
            SettingsNew tmpUst = IrisBaseUst.GetSetting(idUst);
            var data = modbusTransport.SendRequestToPort(ref serialPort,
                                                             addrMb,
                                                             MB_Functions.MB_READ_HOLDING_REGISTERS,
                                                             tmpUst.AddrMb,
                                                             1,
                                                             null,
                                                             500,
                                                             3);
            if (data == null) return -1;
            return (int)Utility.Convert.GetWord(data, 0);
        }

        /// <summary>
        /// Записать главный коэффициент АЦП
        /// </summary>
        /// <param name="numAos">номер канала</param>
        /// <param name="val">главный коэффициент</param>
        public override bool SetKoef(int numAos, float val)
        {
            // The float is split into two words and written at the start of the channel's settings
            // block, where GetKoef reads it.
            UInt16 addr = (UInt16)(StartAddrAosSettings + numAos * LengthOneSetting);
            ushort[] buff = Utility.Convert.GetDWord(val);
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, buff.Length, buff) != null;
        }

        /// <summary>
        /// Записать главный коэффициент температуры АЦП
        /// </summary>
        /// <param name="numAos">номер канала</param>
        /// <param name="val">главный коэффициент</param>
        public override bool SetKoefT(int numAos, float val)
        {
            numAos = 5;
            // The address lands 124 registers into the settings block of channel 5, the pair that
            // GetAdcChanelSetting decodes as OffsetAdcT.
            UInt16 addr = (UInt16)(StartAddrAosSettings + numAos * LengthOneSetting + 4 + 120);
            ushort[] buff = Utility.Convert.GetDWord(val);
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, buff.Length, buff) != null;
        }

        public override bool SetKoefTransformT(int numAos, float val)
        {
            numAos = 5;
            // Register 126 of channel 5's settings block, the pair that GetAdcChanelSetting
            // decodes as KuT.
            UInt16 addr = (UInt16)(StartAddrAosSettings + numAos * LengthOneSetting + 4 + 120 + 2);
            ushort[] buff = Utility.Convert.GetDWord(val);
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, buff.Length, buff) != null;
        }

        /// <summary>
        /// Получить коэффициент поиска первой гармоники
        /// </summary>
        /// <param name="numAos">номер канала</param>
        /// <returns>коэффициент первой гармоники</returns>
        public override float GetKoefGarmonic(int numAos)
        {
            // Register 2 of the channel's settings block, the float that GetAdcChanelSetting
            // decodes as Ku1.
            int addr = StartAddrAosSettings + numAos * LengthOneSetting + 2;
            byte[] buff = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)(addr), 2);
            float ret = 0;

            if (buff != null)
            {
                ret = Utility.Convert.GetFloat(buff, 0);
            }
            return ret;
        }

        /// <summary>
        /// Записать коэффициент поиска первой гармоники
        /// </summary>
        /// <param name="numAos">номер канала</param>
        /// <param name="val">коэффициент первой гармоники</param>
        public override bool SetKoefGarmonic(int numAos, float val, int numGarmonic = 0)
        {
            // Harmonic n is at register 2 + n * 2 of the channel's settings block. Harmonic 0 is
            // the same pair GetKoefGarmonic reads.
            UInt16 addr = (UInt16)(StartAddrAosSettings + numAos * LengthOneSetting + 2 + numGarmonic * 2);
            ushort[] buff = Utility.Convert.GetDWord(val);
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, buff.Length, buff) != null;
        }

        /// <summary>
        /// Записать левую границу диапазона
        /// </summary>
        /// <param name="numAos">номер аналогового входа</param>
        /// <param name="numRange">номер диапазона</param>
        /// <param name="val">левая граница</param>
        public override bool SetLeftGranRange(int numAos, int numRange, float val)
        {
            // Left bounds take registers 4 to 43 of the settings block, two per range. For
            // example, range 3 of channel 0 is at 0x14E0 + 10.
            UInt16 addr = (UInt16)(StartAddrAosSettings + numAos * LengthOneSetting + 4 + numRange * 2);
            ushort[] buff = Utility.Convert.GetDWord(val);
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, buff.Length, buff) != null;
        }

        /// <summary>
        /// Записать левую границу диапазона
        /// </summary>
        /// <param name="numRange">номер диапазона</param>
        /// <param name="val">левая граница</param>
        public override bool SetLeftGranRangeCos(int numRange, float val)
        {
            // The cosine table at 0x1F00 has 30 left bounds in registers 0–59 and 30 B
            // coefficients in registers 60–119, as GetAdcChanelsSettingsCos reads them. For
            // example, range 4 is at 0x1F08.
            UInt16 addr = (UInt16)(StartAddrSettingsCos + numRange * 2);
            ushort[] buff = Utility.Convert.GetDWord(val);
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, buff.Length, buff) != null;
        }

        /// <summary>
        /// Записать коэффициента коррекции K для определённого диапазона
        /// </summary>
        /// <param name="numAos">номер аналогового входа</param>
        /// <param name="numRange">номер диапазона</param>
        /// <param name="val">коэффициент коррекции К</param>
        public override bool SetKoefKRange(int numAos, int numRange, float val)
        {
            // K coefficients take registers 44 to 83 of the settings block, 40 registers after the
            // left bounds.
            UInt16 addr = (UInt16)(StartAddrAosSettings + numAos * LengthOneSetting + 4 + 40 + numRange * 2);
            ushort[] buff = Utility.Convert.GetDWord(val);
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, buff.Length, buff) != null;
        }

        /// <summary>
        /// Записать коэффициента коррекции B для определённого диапазона
        /// </summary>
        /// <param name="numAos">номер аналогового входа</param>
        /// <param name="numRange">номер диапазона</param>
        /// <param name="val">коэффициент коррекции B</param>
        public override bool SetKoefBRange(int numAos, int numRange, float val)
        {
            // B coefficients take registers 84 to 123, 80 registers after the left bounds.
            UInt16 addr = (UInt16)(StartAddrAosSettings + numAos * LengthOneSetting + 4 + 80 + numRange * 2);
            ushort[] buff = Utility.Convert.GetDWord(val);
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, buff.Length, buff) != null;
        }
        /// <summary>
        /// Записать коэффициента коррекции B для определённого диапазона
        /// </summary>
        /// <param name="numRange">номер диапазона</param>
        /// <param name="val">коэффициент коррекции B</param>
        public override bool SetKoefBRangeCos(int numRange, float val)
        {
            // B coefficients of the cosine table start 60 registers after its left bounds.
            UInt16 addr = (UInt16)(StartAddrSettingsCos + 60 + numRange * 2);
            ushort[] buff = Utility.Convert.GetDWord(val);
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, buff.Length, buff) != null;
        }

        /// <summary>
        /// Получить настройки каналов
        /// </summary>
        /// <returns>Массив характеристик каналов АЦП</returns>
        public override AdcChanelsSettings[] GetAdcChanelsSettings()
        {
            AdcChanelsSettings[] ret = new AdcChanelsSettings[COUNT_ADC];
            for (int i = 0; i < COUNT_ADC; i++)
            {
                // The new object is replaced by GetAdcChanelSetting's result, so a failed channel
                // leaves null.
                ret[i] = new AdcChanelsSettings(20);
                ret[i] = GetAdcChanelSetting(i);
            }

            return ret;
        }

        /// <summary>
        /// Получить настройки каналов для косинусных ацп
        /// </summary>
        /// <returns>Массив характеристик каналов АЦП</returns>
        public override AdcChanelsSettings GetAdcChanelsSettingsCos()
        {
            AdcChanelsSettings ret = new AdcChanelsSettings(30);
            int addr = StartAddrSettingsCos;

            // Sends two reads of 60 registers and joins them into 240 bytes. Left bound i is at
            // byte i * 4 and coefficient B at i * 4 + 120. If either read fails, null is returned.
            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)(addr + 0), 60);
            var data2 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)(addr + 60), 60);
            if (data == null || data2 == null) return null;
            var alldata = new byte[data.Length + data2.Length];
            for (int i = 0; i < data.Length; i++)
            {
                alldata[i] = data[i];
            }
            for (int i = 0; i < data2.Length; i++)
            {
                alldata[i + data.Length] = data2[i];
            }

            int len = ret.Ranges.Length;
            int add = 0;
            for (int i = 0; i < len; i++)
            {
                ret.Ranges[i].LeftGran = Utility.Convert.GetFloat(alldata, add + i * 4);
                ret.Ranges[i].KoefB = Utility.Convert.GetFloat(alldata, add + i * 4 + len * 4);
            }

            return ret;
        }

        /// <summary>
        /// Получить настройки канала
        /// </summary>
        /// <returns>Массив характеристик каналов АЦП</returns>
        public override AdcChanelsSettings GetAdcChanelSetting(int numAos)
        {


            // The 128-register settings block is read as two 64-register halves and joined into
            // 256 bytes. Either failure returns null.
            AdcChanelsSettings ret = new AdcChanelsSettings(20);
            int addr = StartAddrAosSettings + numAos * LengthOneSetting;
            var data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)(addr + 0), 64);
            var data2 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)(addr + 64), 64);
            if (data == null || data2 == null) return null;
            var alldata = new byte[data.Length + data2.Length];
            for (int i = 0; i < data.Length; i++)
            {
                alldata[i] = data[i];
            }
            for (int i = 0; i < data2.Length; i++)
            {
                alldata[i + data.Length] = data2[i];
            }




            ret.OffsetAdc = Utility.Convert.GetFloat(alldata, 0);
            ret.Ku1 = Utility.Convert.GetFloat(alldata, 4);
            // For 20 ranges, left bound i is at byte 8 + 4i, K at 88 + 4i and B at 168 + 4i. After
            // the loop, add is 8 + 240 = 248, so OffsetAdcT is at byte 248, which is register 124,
            // and KuT at 252.
            int add = 8;
            int len = ret.Ranges.Length;
            for (int i = 0; i < len; i++)
            {
                ret.Ranges[i].LeftGran = Utility.Convert.GetFloat(alldata, add + i * 4);
                ret.Ranges[i].KoefK = Utility.Convert.GetFloat(alldata, add + i * 4 + len * 4);
                ret.Ranges[i].KoefB = Utility.Convert.GetFloat(alldata, add + i * 4 + len * 4 * 2);
            }
            add += len * 12;

            ret.OffsetAdcT = Utility.Convert.GetFloat(alldata, add); add += 4;
            ret.KuT = Utility.Convert.GetFloat(alldata, add);
            return ret;
        }

        /// <summary>
        /// Получить номер гармоники
        /// </summary>
        /// <param name="numAos">номер канала</param>
        /// <param name="numGarmonic">номер гармоники</param>
        /// <returns>Коэффициент гармоники</returns>
        public override float GetAdcChanelNumGarmonic(int numAos, int numGarmonic)
        {
            float ret = 0;
            int ofssetAddr = StartAddrAosData + numAos * LengthOneData;
            byte[] data;
            // Harmonic 0 is the constant float at the start of the data block. Harmonic n from 1
            // on starts at register 2 + (n - 1) * 4, four registers per harmonic. For example, n =
            // 3 is at +10. Only the first float of each harmonic is returned.
            if (numGarmonic == 0)
            {
                data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)ofssetAddr, 2);
            }
            else
            {
                UInt16 addr = (UInt16)(ofssetAddr + 2 + (numGarmonic - 1) * 4);
                data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 2);
            }
            if (data != null)
            {
                ret = Utility.Convert.GetFloat(data, 0);
            }
            return ret;
        }

        /// <summary>
        /// Сохранить таблицу калибровки АЦП
        /// </summary>
        public override bool SaveTableCalibr()
        {
            ushort addr = 1;
            ushort[] req = new ushort[1]
            {
                7
            };
            // Sends code 7 to register 1 through SendRequest2 with the arguments 1500 and 2. The
            // reply is ignored.
            modbusTransport.SendRequest2(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, req.Length, req, 1500, 2);
            return true;
        }

        /// <summary>
        /// Сбросить таблицу калибровки АЦП к заводским настройкам
        /// </summary>
        public override bool RecoveryFactoryTableCalibr()
        {
            ushort addr = 1;
            ushort[] req = new ushort[1]
            {
                8
            };
            // Sends code 8 with the same SendRequest2 arguments as SaveTableCalibr. True is
            // returned regardless of the reply.
            modbusTransport.SendRequest2(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, req.Length, req, 1500, 2);
            return true;
        }

        /// <summary>
        /// Получить настройки rs-485
        /// </summary>
        public override byte[] GetSettingsRs485()
        {
            // Uses the read-parameters subfunction with one data byte that selects the interface:
            // 0 here and 1 in GetSettingsUsb. The raw reply, or null, goes to the caller.
            ushort userFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_READ_RS485_PARAMETERS;
            byte[] buff = new byte[1];
            buff[0] = 0;


            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                                                   userFunc,         //регистр слейва
                                                  1,                                                    //длина запроса
                                                  buff,                         //данные
                                                  1000,                                                  //taymaut
                                                  2);           //попыток

        }

        /// <summary>
        /// Получить настройки usb
        /// </summary>
        public override byte[] GetSettingsUsb()
        {
            // The same subfunction as GetSettingsRs485, with data byte 1 instead of 0.
            ushort userFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_READ_RS485_PARAMETERS;
            byte[] buff = new byte[1];
            buff[0] = 1;


            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                                                   userFunc,         //регистр слейва
                                                  1,                                                    //длина запроса
                                                  buff,                         //данные
                                                  1000,                                                  //taymaut
                                                  2);           //попыток

        }

        /// <summary>
        /// Установить настройки rs-485 и USB
        /// </summary>
        public override byte[] SetSettingsRs485Usb(byte[] settings)
        {
            // Sends the caller's bytes unchanged, with the length taken from Count(). The caller
            // builds the parameter layout.
            ushort userFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_WRITE_RS485_PARAMETERS;

            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                                                   userFunc,
                                                  settings.Count(),
                                                  settings,
                                                  1000,
                                                  2);

        }

        public override bool checkIsFirmware()
        {
            // Success here means only that 64 registers from 256 could be read. The contents are
            // discarded.
            return this.modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 256, 64) != null;
        }


        public override byte[] GetDevInfo(byte[] listParam)
        {
            // The requested parameter list is sent as raw bytes, and the raw reply is returned.
            ushort userFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_GET_DEVICE_INFO;

            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                                                  userFunc,         //регистр слейва
                                                 listParam.Count(),                                                    //длина запроса
                                                 listParam,                         //данные
                                                  1000,                                                  //taymaut
                                                 2);           //попыток
        }

        public override bool RebootToBootloader()
        {
            // The subfunction is sent with no data. The reply is ignored and true is returned.
            ushort userFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_UPDATE_FIRMWARE;
            modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                                                userFunc,         //регистр слейва
                                               0,                                                    //длина запроса
                                               null,                         //данные
                                                1000,                                                  //taymaut
                                               2);           //попыток
            return true;
        }

        /// <summary>
        /// Установить пороговые диоды
        /// </summary>
        public override bool SetSostDiods(int Sost)
        {
            // The 2-bit state is copied into three 2-bit fields at bits 0–1, 2–3 and 4–5. For
            // example, Sost 1 gives 0x15 and Sost 3 gives 0x3F. Values above 3 overlap the
            // neighbouring fields.
            UInt16 addr = 0x122;
            ushort[] req = new ushort[1]
            {


                (ushort)(Sost | Sost << 2 | Sost << 4),
            };
            return this.modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, 1, req) != null;
        }
        public override bool SetSostDiod(int Sost, int numSign)
        {
            // Only field numSign carries the state, and the other fields of the written word are
            // 0. For example, Sost 1 and numSign 2 give 0x10.
            UInt16 addr = 0x122;
            ushort[] req = new ushort[1]
            {
                (ushort)(Sost << (numSign*2)),
            };
            return this.modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, 1, req) != null;
        }
        /// <summary>
        /// Установить состояние блинкеров
        /// </summary>
        public override bool SetSostBlinkers(int Sost)
        {
            // The state is ORed in at bits 0 to COUNT_BLINKERS - 1, so Sost 1 gives 0x7F and Sost
            // 0 gives 0. Values above 1 overlap the neighbouring bits.
            UInt16 addr = 0x120;
            ushort[] req = new ushort[1];
            for (int i = 0; i < COUNT_BLINKERS; i++)
            {
                req[0] |= (ushort)(Sost << i);
            }

            return this.modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, 1, req) != null;
        }
        public override bool SetSostBlinkers(int numBlinker, int Sost)
        {
            UInt16 addr = 0x120;
            ushort[] req = new ushort[1];

            // Only bit numBlinker carries the state, and every other blinker bit is written as 0.
            req[0] |= (ushort)(Sost << numBlinker);

            return this.modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, 1, req) != null;
        }

        public override FileInfomations OpenFileInf(byte typeOpen, string pathFile)
        {
            // Wraps the raw OpenFile reply in FileInfomations. If the open fails, null is
            // returned.
            var ret = this.OpenFile(typeOpen, pathFile);
            if (ret == null) { return null; }
            var retOut = new FileInfomations(ret);

            return retOut;

        }





        /// <summary>
        /// Запустить осциллограф в ручную
        /// </summary>
        public override bool PuskOscill()
        {
            UInt16 addrMb = 1;
            UInt16[] data = new UInt16[1]
            {
                1
            };
            // Code 1 to register 1. True means only that a reply came back.
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                                             addrMb, data.Length, data) != null;
        }

        public override bool OnBle()
        {
            UInt16 addrMb = 1;
            UInt16[] data = new UInt16[1]
            {
                2
            };
            // Code 2 to register 1, with the same success rule as PuskOscill.
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                                             addrMb, data.Length, data) != null;
        }

        /// <summary>
        /// Очистить максиметры
        /// </summary>
        public override bool ResetMaxim()
        {
            UInt16 addrMb = 1;
            UInt16[] data = new UInt16[1]
            {
                4
            };
            // Code 4 to register 1.
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                                             addrMb, data.Length, data) != null;
        }

        /// <summary>
        /// Очистить счётчик регистраций по техническим сообщениям
        /// </summary>
        public override bool ResetTechRegistration()
        {
            UInt16 addrMb = 1;
            UInt16[] data = new UInt16[1]
            {
                17
            };
            // Code 17 to register 1.
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                                             addrMb, data.Length, data) != null;
        }


        /// <summary>
        /// Перезагрузить устройство
        /// </summary>
        public override bool RestartDevice()
        {
            UInt16 addrMb = 1;
            UInt16[] data = new UInt16[1]
            {
                5
            };
            // Code 5 to register 1, the same register and value as UpdatePOEsp and ReloadRequest.
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                                              addrMb, data.Length, data) != null;
        }

        /// <summary>
        /// Очистить всю память осцилограмм
        /// </summary>
        public override bool DeleteAllOscill()
        {
            UInt16 addrMb = 1;
            UInt16[] data = new UInt16[1]
            {
                6
            };
            // Code 6 is sent through SendRequest2 with the arguments 10000 and 1, larger and fewer
            // than for the other commands. The reply is ignored and true is returned.
            modbusTransport.SendRequest2(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                                              addrMb, data.Length, data, 10000, 1);

            return true;
        }

        /// <summary>
        /// Установить настройки по умолчанию
        /// </summary>
        public override bool RecoveryDefaultUst()
        {
            UInt16 addrMb = 1;
            UInt16[] data = new UInt16[1]
            {
                9
            };
            // Code 9 to register 1. The reply is ignored and true is returned.
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                                             addrMb, data.Length, data);
            return true;
        }

        /// <summary>
        /// Получить количество осциллограм
        /// </summary>
        /// <returns>количество осциллограм</returns>
        public override UInt16? ReadCountOscill()
        {
            ushort userFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_GET_NUMBER_OF_OSCILLOGRAMS;
            // Sends the subfunction with no data and takes the count from the first two reply
            // bytes. A missing reply gives null.
            var tmpData = modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65, userFunc, 0, null, 1000, 2);

            if (tmpData == null) return null;

            return (ushort)Utility.Convert.GetWord(tmpData, 0);

        }

        public override List<OscillInfomations> GetOscillsList(ushort count, ushort idxBaseOscil, bool isNewVer = false, List<String> DiNameList = null)
        {
            var oscillList = new List<OscillInfomations>();
            try
            {
                ushort userFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_GET_OSCILLOGRAM_INFO;
                ushort readOscCount = 0;
                // Asks for records in batches starting at idxBaseOscil + readOscCount. A batch
                // holds 5 records unless fewer remain, so a count of 12 is fetched as 5, 5 and 2.
                while (count > readOscCount)
                {


                    ushort addrBaseT = (ushort)(idxBaseOscil + readOscCount);
                    ushort countReqT = ((count - readOscCount) / 5) == 0 ? (ushort)(count - readOscCount) : (ushort)5;

                    var addrBaseTByte = Utility.Convert.GetByte(addrBaseT);
                    var countReqTByte = Utility.Convert.GetByte(countReqT);
                    // The request carries the base index bytes followed by the batch size bytes,
                    // both as produced by GetByte.
                    var addrInfo = new byte[4]
                    {
                        addrBaseTByte[0],
                        addrBaseTByte[1],
                        countReqTByte[0],
                        countReqTByte[1],
                    };
                    var tmpData = modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                                                                      userFunc,         //регистр слейва
                                                         addrInfo.Length,                                                    //длина запроса
                                                         addrInfo,                         //данные
                                                         1000,                                                  //taymaut
                                                         2);           //попыток

                    // A fixed 300 ms pause follows every request.
                    Thread.Sleep(300);

                    // A reply without a whole record returns null and discards the records already
                    // collected, and so does an exception in the outer block.
                    if (tmpData == null || tmpData.Length < 21) return null;
                    try
                    {
                        // Each record is 21 bytes. readOscCount moves on per record parsed, so the
                        // next batch starts after the last record the device actually returned.
                        // Every record is parsed with the TDI_IRIS120 device type.
                        for (int i = 0; i < tmpData.Length / 21; i++)
                        {
                            readOscCount++;
                            oscillList.Add(new OscillInfomations(tmpData, i * 21, TypeDeviceIris.TDI_IRIS120));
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

            return oscillList;

        }
        public override byte[] OpenFile(byte typeOpen, string pathFile, bool isSpec = false, int timeoutMs = 5000)
        {
            ushort userFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_OPEN_FILE;
            // The request is the open-type byte, the ASCII path and a trailing 0 byte. For
            // example, "/PRJ/project.bin", 16 characters, gives 18 bytes. ASCII encoding turns
            // characters outside ASCII into '?'. SetFileConfiguration takes the first reply byte
            // as the file id.
            var fileByteName = System.Text.Encoding.ASCII.GetBytes(pathFile);
            var req = new Byte[1 + fileByteName.Length + 1];

            req[0] = typeOpen;
            Array.Copy(fileByteName, 0, req, 1, fileByteName.Length);

            req[req.Length - 1] = 0;
            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                                                                  userFunc,         //регистр слейва
                                                     req.Length,                                                    //длина запроса
                                                     req,                         //данные
                                                     timeoutMs,                                                  //taymaut
                                                     2);
        }



        public override byte[] CloseFile(byte id, bool isSpec = false)
        {
            ushort userFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_CLOSE_FILE;
            byte[] buff = new byte[1];
            // The request is just the one-byte file id from OpenFile.
            buff[0] = id;

            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                                                                  userFunc,         //регистр слейва
                                                     buff.Length,                                                    //длина запроса
                                                     buff,                         //данные
                                                     1000,                                                  //taymaut
                                                     2);
        }
        public override byte[] GetBlockFile(byte id, int offset, byte lenghtData, bool isSpec = false)
        {
            ushort userFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_READ_FILE;        //функция чтения
            // The request has six bytes: the file id, the four offset bytes from GetByte and the
            // block length.
            byte[] buff = new byte[6];
            buff[0] = id;
            var tmpGet = Utility.Convert.GetByte(offset);
            Array.Copy(tmpGet, 0, buff, 1, tmpGet.Length);
            buff[1 + 4] = lenghtData;

            // With isSpec set, the request goes through SendRequestAddr249_fun65, passing 3
            // instead of 2 as the last argument.
            if (isSpec)
            {
                return modbusTransport.SendRequestAddr249_fun65(MB_Functions.MB_USER_FUNCTION_65,
                                                             userFunc,         //регистр слейва
                                                              buff.Length,                                                    //длина запроса
                                                              buff,                         //данные
                                                              1000,                                                  //taymaut
                                                              3);
            }
            else
            {
                return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                                                             userFunc,         //регистр слейва
                                                              buff.Length,                                                    //длина запроса
                                                              buff,                         //данные
                                                              1000,                                                  //taymaut
                                                              2);
            }


        }
        public override byte[] GetBlockFile(byte id, int offset, byte lenghtData)
        {
            return this.GetBlockFile(id, offset, lenghtData, false);
        }

        public override byte[] GetFile(FileInfomations inf, bool isSpec = false)
        {
            // Reads sizeFile bytes in chunks of at most 241. For example, 500 bytes are read as
            // 241, 241 and 18. A size of 0 returns an empty array without sending any request.
            int tmpOffs = (int)inf.sizeFile;
            var dataAnsAll = new byte[tmpOffs];


            int offs = 0;
            while (offs < tmpOffs)
            {
                byte len = ((tmpOffs - offs) / 241) > 0 ? (byte)241 : (byte)((tmpOffs - offs) % 241);

                var dataAns = GetBlockFile(inf.id, offs, len, isSpec);
                if (dataAns == null || dataAns.Length == 0) return null;

                // The block data starts at reply byte 5, and len bytes are copied from there. A
                // null or empty chunk aborts the whole read with null.
                Array.Copy(dataAns, 5, dataAnsAll, offs, len);
                offs += len;
            }

            return dataAnsAll;
        }

        public override byte[] GetFile(FileInfomations inf)
        {
            return this.GetFile(inf, false);
        }

        public override byte[] SetBlockFile(byte id, int offset, byte[] data, int lenghtData, bool isSpec = false)
        {
            ushort userFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_WRITE_FILE;
            // The request is the file id, the four offset bytes and lenghtData bytes of data. The
            // data array must hold at least that many bytes.
            byte[] buff = new byte[(1 + 4) + lenghtData];
            buff[0] = id;
            Array.Copy(Utility.Convert.GetByte(offset), 0, buff, 1, 4);
            Array.Copy(data, 0, buff, 5, lenghtData);

            var res = modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                                                                  userFunc,         //регистр слейва
                                                     buff.Length,                                                    //длина запроса
                                                     buff,                         //данные
                                                     1000,                                                  //taymaut
                                                     2);
            // The write counts as done only when the reply is longer than five bytes and bytes
            // 1–4, read high byte first, match the offset sent. For example, offset 470 must come
            // back as 00 00 01 D6. Otherwise null is returned.
            if (res != null && res.Length > (1 + 4) && ((res[1] << 24) | (res[2] << 16) | (res[3] << 8) | (res[4])) == offset)
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        public override bool SetFileConfiguration(FileStream fileFk)
        {

            // Opens "/PRJ/project.bin" with open type 0 and sends the stream in 235-byte blocks.
            // The stream must be at its start, because bytes written are counted against its full
            // length. A 500-byte file goes out as 235, 235 and 30 bytes at offsets 0, 235 and 470.
            var projf = OpenFile(0, "/PRJ/project.bin");
            if (projf == null) return false;

            var buff = new byte[235];
            int offset = 0;
            while (offset < fileFk.Length)
            {
                var offsls = fileFk.Read(buff, 0, 235);
                int cntNv = 3;
                // Each block is tried up to three times. After the third failure, the file is
                // closed and false is returned.
                for (int i = 1; i <= cntNv; i++)
                {
                    var ans = SetBlockFile(projf[0], offset, buff, offsls);
                    if (ans != null)
                    {
                        break;
                    }
                    else
                    {
                        if (i == cntNv)
                        {
                            this.CloseFile(projf[0]);
                            return false;
                        }
                    }
                }
                offset += offsls;
            }
            // After the last block, the file is closed and ApplyFileConfig is sent. Its reply is
            // ignored, so true means only that every block was acknowledged.
            this.CloseFile(projf[0]);
            this.ApplyFileConfig();
            return true;
        }

        public override bool SetFileConfiguration(byte[] fileFk)
        {
            // Sends the array through a MemoryStream in the same 235-byte blocks, with the same
            // three tries per block, close and apply steps as the FileStream overload.
            Stream fileFkStr = new MemoryStream(fileFk);
            var projf = OpenFile(0, "/PRJ/project.bin");
            if (projf == null) return false;

            var buff = new byte[235];
            int offset = 0;
            while (offset < fileFk.Length)
            {
                var offsls = fileFkStr.Read(buff, 0, 235);
                int cntNv = 3;
                for (int i = 1; i <= cntNv; i++)
                {
                    var ans = SetBlockFile(projf[0], offset, buff, offsls);
                    if (ans != null)
                    {
                        break;
                    }
                    else
                    {
                        if (i == cntNv)
                        {
                            this.CloseFile(projf[0]);
                            return false;
                        }
                    }
                }
                offset += offsls;
            }
            this.CloseFile(projf[0]);
            this.ApplyFileConfig();
            return true;
        }

        public override byte[] ApplyFileConfig(byte typeApply = 0)
        {
            ushort userFunc = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_APPLY_PROJECT;
            byte[] buff = new byte[1];
            // The request is one byte, typeApply, which defaults to 0 when SetFileConfiguration
            // calls it.
            buff[0] = typeApply;

            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65,
                                                                  userFunc,         //регистр слейва
                                                     buff.Length,                                                    //длина запроса
                                                     buff,                         //данные
                                                     1000,                                                  //taymaut
                                                     2);
        }

        public override bool SetModeTestCan()
        {
            // Writes 1 to 0x2014. True means a reply came back.
            UInt16 addr = 0x2014;
            UInt16[] data = new UInt16[1] { 1 };
            //State-> 0 - Stop; 0!=0 - Start;
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                                            addr, 1, data) != null;
        }

        public bool ApplyConnectionSettings() {
            // Code 11 to register 1. True means a reply came back.
            UInt16 addrMb = 1;
            UInt16[] data = new UInt16[1]
            {
                11
            };
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                                             addrMb, data.Length, data) != null;
        }

        public override bool SetSpeedTestCan(UInt16 numSpeed)
        {

            // The speed number is written unchanged to 0x2020.
            UInt16 addr = 0x2020;
            UInt16[] data = new UInt16[1] { numSpeed };
            //State-> 0 - Stop; 0!=0 - Start;
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER,
                                            addr, 1, data) != null;
        }

        public override bool ResetModeTestCan()
        {
            // Writes 0 to 0x2015 and returns true whatever the reply.
            UInt16 addr = 0x2014 + 1;
            UInt16[] data = new UInt16[1] { 0 }; //stat = 0
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, data.Length, data);
            return true;
        }
        #endregion
        /// <summary>
        /// Each key is a single bit, so a 32-bit status word has to be split into its set bits
        /// before lookup. A dictionary lookup with a word that has several bits set finds no entry.
        /// </summary>
        public static Dictionary<UInt32, string> SelfDiagDictionary_STM = new Dictionary<UInt32, string>()
        {
            {0x00000001, "ERR_HAL" },
            {0x00000002, "ERR_TIMERS" },
            {0x00000004, "ERR_RTC" },
            {0x00000008, "ERR_I2C" },
            {0x00000010, "ERR_QSPI" },
            {0x00000020, "ERR_MEM_EEPROM" },
            {0x00000040, "ERR_MEM_NOR" },
            {0x00000080, "ERR_MEM_FLASH" },
            {0x00000100, "Ошибка ЦОС: превышение времени прерывания" },
            {0x00000200, "Ошибка АЦП: превышение времени опроса (прерывания)" },
            {0x00000400, "Ошибка АЦП: превышение постоянной составляющей сигнала" },
            {0x00000800, "Ошибка АЦП: ERR_ADC3_HAL" },
            {0x00001000, "Предупреждение: недопустимые уставки пусковых органов" },
            {0x00002000, "Ошибка: нет связи с модулем Bluetooth" },
            {0x00004000, "Ошибка: недопустимый код" },
            {0x00008000, "Предупреждение: устройство не калибровано" },

        };

        /// <summary>
        /// Same single-bit keys as the dictionary above, but with no entries for bits 7 and 13.
        /// Their texts differ in several places.
        /// </summary>
        public static Dictionary<UInt32, string> SelfDiagDictionary = new Dictionary<UInt32, string>()
        {
                {0x00000001, "Предупреждение: заканчивается память стека" },
                {0x00000002, "Предупреждение: заканчивается память кучи" },
                {0x00000004, "Нет связи с рюкзаком" },
                {0x00000008, "Нет связи с сервером модбас" },
                {0x00000010, "Недопустимые коэффициенты калибровки" },
                {0x00000020, "Нет связи с рюкзаком Ethernet" },
                {0x00000040, "Ошибка рюкзака Ethernet" },
                {0x00000100, "Ошибка АЦП: зависание" },
                {0x00000200, "Ошибка АЦП: превышение времени опроса (прерывания)" },
                {0x00000400, "Ошибка АЦП: превышение постоянной составляющей сигнала" },
                {0x00000800, "Ошибка АЦП: нет прерываний" },
                {0x00001000, "Предупреждение: недопустимые уставки пусковых органов" },
                {0x00004000, "Ошибка: недопустимый код" },
                {0x00008000, "Предупреждение: устройство не калибровано" },
        };
        /// <summary>
        /// Same single-bit scheme, extended up to bit 24 (0x01000000).
        /// </summary>
        public static Dictionary<UInt32, string> SelfDiagDictionaryIrisDin = new Dictionary<UInt32, string>()
        {
                {0x00000001, "Предупреждение: заканчивается память стека" },
                {0x00000002, "Предупреждение: заканчивается память кучи" },
                {0x00000004, "Нет связи с модулем дискретных входов/выходов DIDO" },
                {0x00000008, "Нет связи с модулем индикации" },
                {0x00000010, "Недопустимые коэффициенты калибровки" },
                {0x00000020, "Нет связи с модулем аналоговых входов/выходов" },
                {0x00000040, "Ошибка Ethernet" },
                {0x00000080, "Ошибка NOR Flash" },
                {0x00000100, "Ошибка АЦП: зависание" },
                {0x00000200, "Ошибка АЦП: превышение времени опроса (прерывания)" },
                {0x00000400, "Ошибка АЦП: превышение постоянной составляющей сигнала" },
                {0x00000800, "Ошибка АЦП: нет прерываний" },
                {0x00001000, "Предупреждение: недопустимые уставки пусковых органов" },
                {0x00002000, "Отсутствует сигнал PPS" },
                {0x00004000, "Ошибка: недопустимый код" },
                {0x00008000, "Предупреждение: устройство не калибровано" },
                {0x00010000, "Ошибка гибкой логки" },
                {0x00020000, "Ошибка файла конфигурации" },
                {0x00040000, "Ошибка HAL'а" },
                {0x00080000, "Ошибка выполнения гибкой логики" },
                {0x00100000, "Нехватка ресурсов CPU" },
                {0x00200000, "Загрузка в безопасном режиме (исключение при работе с ФК)." },
                {0x00400000, "Ошибка аппаратной конфигурации (обращение к несуществующему входу или выходу из гибкой логики)" },
                {0x00800000, "Нет связи с модулем аналоговых входов/выходов AIAO1" },
                {0x01000000, "Нет связи с модулем аналоговых входов/выходов AIAO2" },
        };
    }
}
