/*
 * Drives one device over Modbus through the inherited modbusTransport. Each method builds one
 * request (a holding-register read, a single or multiple register write, or user function 65 with
 * a subfunction code), sends it and decodes the returned bytes into ids, bits, floats or a date. A
 * null response is the failure signal: most readers then return null, 0 or a default value, and
 * most writers return false. The array overloads repeat the per-channel ADC reads over 12
 * channels. Uploading a configuration follows a fixed order: OpenFile gives a file id in its first
 * byte, SetBlockFile writes chunks at growing offsets, CloseFile releases the id, and
 * ApplyFileConfig then applies it.
 */
using Modbus.ModbusClient.MemoryMapDevice;
using Modbus.Utility;
using System;
using System.IO;
using System.Text;
using Convert = Modbus.Utility.Convert;

namespace Modbus.MemoryMap.MemoryMapDevice
{
    public class MMLutik : MMBaseDevice
    {
        /// <summary>
        /// Element counts for the arrays the getters return. COUNT_BOS is also used as a bit index
        /// that GetSignalssSelfDiagnostic skips.
        /// </summary>
        private const int COUNT_BLINKERS = 7;
        private const int COUNT_ADC = 12;
        private const int COUNT_DI = 4;
        private const int COUNT_DO = 4;
        private const int COUNT_BOS = 11;
        private const int COUNT_DIODS = 6;
        private const int COUNT_BIS = 24;
        private const int COUNT_SIGN_DIAG = 17;



        /// <summary>
        /// Set to 255 by the constructor; GetId returns the device's id without storing it here.
        /// </summary>
        public uint IdDevice { get => idDevice_; }

        private const int ADDR_ID_DEVICE = 0x100;


        private const int StartAddrAosData = 0x1100;		// начальный адрес регистров 01-го АЦП (данные)
        private const int LengthOneData = 96;            // количество регистров, описывающих настройку одного АЦП

        private const int StartAddrAosSettings = 0x14E0; // начальный адрес в энергонезависимой памяти настроечных параметров 01-го АЦП
        private const int LengthOneSetting = 128;        // размер области настроечных параметров одного АЦП



        public MMLutik()
        {
            this.idDevice_ = 255u;
        } 

        #region Стандартные методы


        /// <summary>
        /// Получим id устройства
        /// </summary>
        /// <returns></returns>
        public override UInt16 GetId()
        {
            byte[] resp = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, ADDR_ID_DEVICE, 1);
            // A failed read also returns 0, so 0 cannot be told apart from a failure.
            if (resp == null)
                return 0;
            return Convert.GetWord(resp[0], resp[1]);
        }


        /// <summary>
        /// Получить дату/время устройства
        /// </summary>
        /// <returns></returns>
        public DateTime GetDateTime()
        {
            // Reads 8 registers (16 bytes) from 0x108; a null response returns new DateTime(),
            // i.e. DateTime.MinValue.
            byte[] resp = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 0x108, 8);
            if (resp == null)
                return new DateTime();

            // Starts at byte 15, the last byte, and walks backwards two bytes per field, each
            // taken as a big-endian word (indb-1 high, indb low): year from bytes 14–15, month
            // 12–13, day 10–11, bytes 8–9 skipped, hour 6–7, minute 4–5, second 2–3, millisecond
            // 0–1.
            int indb = 0xF;
            int year = resp[indb - 1] << 8 | resp[indb];
            indb -= 2;
            int month = resp[indb - 1] << 8 | resp[indb];
            indb -= 2;
            int day = resp[indb - 1] << 8 | resp[indb];
            indb -= 2;
            //не используется
            int hour1 = resp[indb - 1];
            int min1 = resp[indb];
            indb -= 2;
            int hour = resp[indb - 1] << 8 | resp[indb];
            indb -= 2;
            int min = resp[indb - 1] << 8 | resp[indb];
            indb -= 2;
            int sec = resp[indb - 1] << 8 | resp[indb];
            indb -= 2;
            int milsec = resp[indb - 1] << 8 | resp[indb];

            // Field values out of range, such as month 0, make the DateTime constructor throw
            // ArgumentOutOfRangeException.
            return new DateTime(year, month, day, hour, min, sec, milsec);
        }

 
        /// <summary>
        /// Получить значения сигналов которые участвуют в самодиагностики
        /// </summary>
        /// <returns></returns>
        public bool[] GetSignalssSelfDiagnostic()
        {
            // Reads 2 registers (4 bytes) and packs 17 selected bits into the result array in bit
            // order.
            uint addr = 0x390;
            byte[] resp = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, 2);
            if (resp == null)
                return null;

            bool[] res = new bool[COUNT_SIGN_DIAG];
            int currentBit = 0;
            int i = 0;
            while (i < COUNT_SIGN_DIAG)
            {
                // The byte index is swapped within each pair because every register's high byte
                // comes first: bits 0–7 come from resp[1], bits 8–15 from resp[0] and bits 16–23
                // from resp[3].
                int realReplCount = (currentBit / 8);
                realReplCount = realReplCount % 2 == 1 ? realReplCount - 1 : realReplCount + 1;

                //тут исключаем бит 3,4,9,10,(выход шим)
                if (!((currentBit == 3) || (currentBit == 4) || (currentBit == 9) || (currentBit == 10) || currentBit == COUNT_BOS))
                {
                    res[i] = (resp[realReplCount] & (1 << (currentBit % 8))) > 0;
                    i++;
                }
                currentBit++;
            }
            return res;
        }



        /// <summary>
        /// Получить значения ДИСКРЕТНЫХ ВХОДОВ
        /// </summary>
        /// <returns></returns>
        public bool[] GetDI()
        {
            // Reads ceil(4/8) = 1 register at 0x130.
            bool[] res = new bool[COUNT_DI];
            uint addr = 0x130;
            byte[] resp = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr,
                (int)Math.Ceiling((double)COUNT_DI / 8));

            if (resp == null)
                return null;

            for (int i = 0; i < 4; i++)
            {
                // All four inputs come from bits 0–3 of resp[1], the second byte of that register.
                res[i] = (resp[1] & (1 << i)) > 0;
            }
            return res;
        }

        /// <summary>
        /// Получить значения ДИСКРЕТНЫХ ВЫХОДОВ
        /// </summary>
        /// <returns></returns>
        public bool[] GetDO()
        {
            bool[] res = new bool[COUNT_DO];
            uint addr = 0x134;
            // Reads one register at 0x134 and takes outputs 0–3 from bits 0–3 of resp[0], its
            // first byte.
            byte[] resp = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, (int)Math.Ceiling((double)COUNT_DO / 8));
            if (resp == null)
                return null;
            for (int i = 0; i < COUNT_DO; i++)
            {
                int realIndex = i / 8;
                res[i] = (resp[realIndex] & (1 << (i % 8))) > 0;
            }

            return res;

        }

        /// <summary>
        /// Записать регистр DO
        /// </summary>
        /// <param name="numDo"></param>
        /// <param name="val"></param>
        public void SetDo(int numDo, bool val)
        {
            // For numDo 0–15, lenght is 0 and one register is written. Only bit numDo%16 is set,
            // and only when val is true. Example: numDo 2, val true gives 0x0004.
            int lenght = (int)Math.Floor((double)numDo / 16);
            UInt16[] regVal = new UInt16[lenght == 0 ? 1 : lenght];
            if (val)
                regVal[numDo / 16] = (UInt16)(1 << (numDo % 16));

            // The whole register at 0x134 is replaced, so every other output bit in it is written
            // as 0.
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x134, regVal.Length, regVal);
        }

        /// <summary>
        /// Получить первичные значения Адц
        /// </summary>
        /// <param name="numAos">номер канала 0-11</param>
        /// <returns></returns>
        public override float GetAOSAdc(int numAos)
        {
            // Each channel spans 4 registers, but only its first 2 (one float) are read. Example:
            // numAos 3 gives 0x21C + 12 = 0x228.
            int addr = 0x21C + numAos * 2 * 2;
            byte[] resp = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, 2);
            if (resp == null)
                return 0;
            // Swaps the two bytes inside each register before BitConverter.ToSingle reads the four
            // bytes in the host's byte order.
            for (int i = 0; i < 2; i++)
            {
                int ind = i * 2;
                byte temp = resp[ind];
                resp[ind] = resp[ind + 1];
                resp[ind + 1] = temp;
            }
            return BitConverter.ToSingle(resp, 0);
        }

        /// <summary>
        /// Получить первичные значения всех АДЦ
        /// </summary>
        /// <returns></returns>
        public override float[] GetAOSAdc()
        {
            // Sends one request per channel, 12 in all; a failed channel leaves 0 in its slot.
            float[] res = new float[COUNT_ADC];
            for (int i = 0; i < COUNT_ADC; i++)
            {
                res[i] = GetAOSAdc(i);
            }
            return res;
        }

        /// <summary>
        /// Получить вторичные значения алц
        /// </summary>
        /// <param name="numAos">номер канала 0-11</param>
        /// <returns></returns>
        public override float GetAOSSecondary(int numAos)
        {
            // Same layout and byte swap as GetAOSAdc, based at 0x260. Example: numAos 1 gives
            // 0x264.
            int addr = 0x260 + numAos * 2 * 2;
            byte[] resp = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, 2);
            if (resp == null)
                return 0;
            for (int i = 0; i < 2; i++)
            {
                int ind = i * 2;
                byte temp = resp[ind];
                resp[ind] = resp[ind + 1];
                resp[ind + 1] = temp;
            }
            return BitConverter.ToSingle(resp, 0);

        }

        /// <summary>
        /// Получить вторичные значения всех АДЦ
        /// </summary>
        /// <returns></returns>
        public override float[] GetAOSSecondary()
        {
            float[] res = new float[COUNT_ADC];
            for (int i = 0; i < COUNT_ADC; i++)
            {
                res[i] = GetAOSSecondary(i);
            }
            return res;
        }

        /// <summary>
        /// Получить значения бос
        /// </summary>
        /// <returns></returns>
        public override bool[] GetBOS()
        {
            // Reads ceil(11/16) = 1 register at 0x134, the same register GetDO reads. Bits 0–7
            // come from resp[0] and bits 8–10 from resp[1].
            bool[] res = new bool[COUNT_BOS];
            uint addr = 0x134;
            byte[] resp = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr,
                (int)Math.Ceiling((double)COUNT_BOS / 16));
            if (resp == null)
                return null;
            for (int i = 0; i < COUNT_BOS; i++)
            {
                int realReplCount = i / 8;

                res[i] = (resp[realReplCount] & (1 << (i % 8))) > 0;

            }
            return res;
        }

        /// <summary>
        /// Получить значения диодов
        /// </summary>
        /// <returns></returns>
        public override bool[] GetDiods()
        {
            // Reads one register at 0x135; all six flags come from bits 0–5 of resp[0].
            int countDiods = 6;
            bool[] res = new bool[countDiods];
            uint addr = 0x135;
            byte[] resp = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr,
                (int)Math.Ceiling((double)countDiods / 16));
            if (resp == null)
                return null;
            for (int i = 0; i < countDiods; i++)
            {
                int realReplCount = i / 8;

                res[i] = (resp[realReplCount] & (1 << (i % 8))) > 0;

            }
            return res;
        }

        /// <summary>
        /// Получить значения всех проверяемых БИСов 
        /// </summary>
        /// <returns></returns>
        public override bool[] GetBIS()
        {
            // Reads ceil(24/16) = 2 registers from 0x137. Bytes are taken in response order
            // without a swap, so bits 0–7 come from resp[0] and bits 16–23 from resp[2].
            bool[] res = new bool[COUNT_BIS];
            UInt16 addr = 0x137;
            byte[] resp = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr,
                (int)Math.Ceiling((double)COUNT_BIS / 16));
            if (resp == null)
                return null;

        
            for (int i = 0; i < COUNT_BIS; i++)
            {
                int realReplCount = i / 8;
                res[i] = (resp[realReplCount] & (1 << (i % 8))) > 0;
            }
            return res;
        }


        /// <summary>
        /// Получить данные всех каналов АЦП
        /// </summary>
        /// <returns></returns>
        public override AdcChanelsData[] GetAdcChanelsData()
        {
            // The freshly built object is replaced by GetAdcChanelData's result, so a failed
            // channel leaves null in its slot.
            AdcChanelsData[] res = new AdcChanelsData[COUNT_ADC];
            for (int i = 0; i < COUNT_ADC; i++)
            {
                res[i] = new AdcChanelsData();
                res[i] = GetAdcChanelData(i);
            }
            return res;
        }
        /// <summary>
        /// Получить данные канала
        /// </summary>
        /// <param name="numAos"></param>
        /// <returns></returns>
        public override AdcChanelsData GetAdcChanelData(int numAos)
        {
            AdcChanelsData cur = new AdcChanelsData();
            int addr = StartAddrAosData + numAos * LengthOneData;
            // Reads the whole 96-register block but decodes only three floats: bytes 0–3 into
            // constVal, and bytes 4–7 and 8–11 into the value and angle of the first harmonic.
            byte[] res = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, LengthOneData);
            if (res == null)
                return null;
            cur.constVal = Convert.GetFloat(res, 0);
            Garmonica gCur = new Garmonica();
            gCur.curVal = Convert.GetFloat(res, 4);
            gCur.ugol = Convert.GetFloat(res, 8);
            cur.garmonicas[0] = gCur;
            return cur;
        }


        #endregion


        #region Конфигурирование



        /// <summary>
        /// Установить коэффицент для номера канала
        /// </summary>
        public bool SetKoef(int numAos, float val)
        {
            // Writes the first float of the channel's settings block. Example: numAos 1 gives
            // 0x14E0 + 128 = 0x1560. Returns true whenever any response arrives.
            ushort addr = (ushort)(StartAddrAosSettings + numAos * LengthOneSetting);
            ushort[] dim = Convert.GetDWord(val);
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, dim.Length, dim) != null;

        }

        /// <summary>
        /// Получить коэффицент для номера канала
        /// </summary>
        public float GetKoefGarmonic(int numAos)
        {
            // Reads the second float of the settings block (offset +2 registers). This is the
            // address SetKoefGarmonic writes when numGarmonic is 0. A failed read returns 0.
            ushort addr = (ushort)(StartAddrAosSettings + numAos * LengthOneSetting + 2);
            byte[] res = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 2);
            float val = 0;
            if (res != null)
            {
                val = Convert.GetFloat(res, 0);
            }
            return val;
        }

        /// <summary>
        /// Установить коэффицент для номера канала и номера гармоники(0-31)
        /// </summary>
        public bool SetKoefGarmonic(int numAos, float val, int numGarmonic = 0)
        {
            // Each harmonic coefficient takes 2 registers after the first float. Example: channel
            // 0, harmonic 3 gives 0x14E0 + 2 + 6 = 0x14E8.
            ushort addr = (ushort)(StartAddrAosSettings + numAos * LengthOneSetting + 2 + numGarmonic * 2);
            ushort[] dim = Convert.GetDWord(val);
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, dim.Length, dim) != null;
        }

        /// <summary>
        /// Получить настройки всех ацп каналов
        /// </summary>
        /// <returns></returns>
        public override AdcChanelsSettings[] GetAdcChanelsSettings()
        {
            AdcChanelsSettings[] res = new AdcChanelsSettings[COUNT_ADC];
            for (int i = 0; i < COUNT_ADC; i++)
            {
                res[i] = new AdcChanelsSettings(20);
                res[i] = GetAdcChanelSetting(i);
            }
            return res;
        }
        /// <summary>
        /// Получить настройки ацп канала
        /// </summary>
        /// <param name="numAos"></param>
        /// <returns></returns>
        public override AdcChanelsSettings GetAdcChanelSetting(int numAos)
        {
            AdcChanelsSettings cur = new AdcChanelsSettings(20);

            int addr = StartAddrAosSettings + numAos * LengthOneSetting;
            // Reads the full 128-register block but decodes only the first two floats, in the
            // register order that SetKoef and GetKoefGarmonic use.
            byte[] res = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, LengthOneSetting);
            cur.OffsetAdc = Convert.GetFloat(res, 0);
            cur.Ku1 = Convert.GetFloat(res, 4);

            return cur;

        }


        /// <summary>
        /// Получить настройки номера гармоники
        /// </summary>
        public float GetAdcChanelNumGarmonic(int numAos, int numGarmonic)
        {
            // Harmonic 0 reads the first float of the channel's data block, which GetAdcChanelData
            // decodes as constVal; a failed read returns 0.
            float cur = 0;
            int addr = StartAddrAosData + numAos * LengthOneData;
            byte[] res;
            if (numGarmonic == 0)
                res = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, 2);
            else
            {
                // Each harmonic n ≥ 1 takes 4 registers (value, then angle), and only its value is
                // read. Example: channel 0, harmonic 2 gives 0x1100 + 2 + 4 = 0x1106.
                addr = addr + 2 + (numGarmonic - 1) * 4;
                res = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, 2);
            }

            if (res != null)
            {
                cur = Convert.GetFloat(res, 0);
            }

            return cur;
        }

        /// <summary>
        /// Настройка Rs485 устройства(на приеме)
        /// </summary>
        /// <returns></returns>
        public byte[] GetSettingsRs485()
        {
            // Uses the same read subfunction as GetSettingsUsb; the single data byte (0x00 here,
            // 0x01 there) chooses the interface.
            ushort addr = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_READ_RS485_PARAMETERS;

            byte[] data = new byte[1];
            data[0] = 0x00;


            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65, addr, 1, data, 1000, 2);
        }

        /// <summary>
        /// Настройка USB устройства(на приеме)
        /// </summary>
        /// <returns></returns>
        public byte[] GetSettingsUsb()
        {
            ushort addr = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_READ_RS485_PARAMETERS;

            byte[] data = new byte[1];
            data[0] = 0x01;


            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65, addr, 1, data, 1000, 2);
        }

        /// <summary>
        /// Настройка Rs485 и USB устройства(на передачу)
        /// </summary>
        /// <returns></returns>
        public byte[] SetSettingsRs485Usb(byte[] settings)
        {
            ushort addrFun = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_WRITE_RS485_PARAMETERS;


            // The settings array is sent as is, and its length sets the request length, so a null
            // array throws before anything is sent.
            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65, addrFun, settings.Length, settings, 1000, 2);
        }

        /// <summary>
        /// Проверим наличие прошивки
        /// </summary>
        /// <returns></returns>
        public bool checkIsFirmware()
        {
            // Only whether a response arrives matters; the 64 registers read from 0x100 are
            // discarded.
            uint addr = 0x100;
            return modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (UInt16)addr, 64) != null;
        }


        public bool SetTestWd()
        {
            // Writes bit 15 (0x8000) to register 0x127, which GetSostTestWd reads back as raw
            // bytes.
            ushort[] intervalPat = { 0x8000 }; ;
            ushort addr = 0x127;
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, 1, intervalPat) != null;
        }

        public byte[] GetSostTestWd()
        {
            ushort addr = 0x127;
            return modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 1);
        }

        /// <summary>
        /// Тестирование клавиатуры реле пб
        /// </summary>
        /// <param name="timeoutTest">время теста, если 0 то перманентно</param>
        /// <returns></returns>
        public bool SetTestKeyboard(byte timeoutTest = 0)
        {
            // The low byte is always 1 and the high byte carries the timeout. Example: timeoutTest
            // 10 gives 0x0A01; 0 gives 0x0001. The status is read from 0x124, a different
            // register.
            ushort[] intervalPat = { 1 }; ;
            intervalPat[0] |= (ushort)((timeoutTest) << 8);
            ushort addr = 0x125;
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, 1, intervalPat) != null;
        }



        /// <summary>
        /// Получить состояние теста клавиатуры 
        /// </summary>
        /// <returns></returns>
        public byte[] GetSostTestKb()
        {
            ushort addr = 0x124;
            return modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 1);
        }

        public byte[] get4toto()
        {
            // Returns the raw two bytes of register 0x1000, or null.
            ushort addr = 0x1000;

            return modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 1);
        }

        /// <summary>
        /// Получить информацию по обновлению
        /// </summary>
        public byte[] GetDevInfo(byte[] listParam)
        {
            // listParam is forwarded as the request data, and its length sets the request length.
            ushort addrFun = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_GET_DEVICE_INFO;


            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65, addrFun, listParam.Length, listParam, 1000, 2);
        }

        /// <summary>
        /// Перезагрузиться в бутлоадер
        /// </summary>
        public bool RebootToBootloader()
        {
            ushort addrFun = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_UPDATE_FIRMWARE;
            // The response is ignored, so the method returns true even when the device does not
            // answer.
            modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65, addrFun, 0, null, 1000, 2);
            return true;
        }

        /// <summary>
        /// Установить состояние всех сид
        /// </summary>
        /// <param name="Sost"></param>
        /// <returns></returns>
        public bool SetSostDiods(int Sost)
        {
            // Sost is copied into bit positions 0, 2 and 4. Example: Sost 1 gives 0x15 and Sost 3
            // gives 0x3F. A value wider than 2 bits overlaps the next field.
            ushort addr = 0x122;
            UInt16[] data = { 0 };
            data[0] = (ushort)(Sost | (Sost << 2) | (Sost << 4));

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, 1, data) != null;
        }


        /// <summary>
        /// Установить состояние выбранного сид
        /// </summary>
        /// <param name="Sost"></param>
        /// <returns></returns>
        public bool SetSostDiod(int Sost, int numSign)
        {
            ushort addr = 0x122;
            UInt16[] data = { 0 };
            // Only the chosen 2-bit field is set and the others are written as 0. Example: numSign
            // 2, Sost 1 gives 0x10.
            data[0] = (ushort)(Sost << (numSign * 2));
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, 1, data) != null;
        }

        /// <summary>
        /// Установить состояние всех проблесковых маяков
        /// </summary>
        /// <param name="Sost"></param>
        /// <returns></returns>
        public bool SetSostBlinkers(int Sost)
        {
            ushort addr = 0x120;
            UInt16[] data = { 0 };

            // One bit per blinker: Sost is ORed in at shifts 0–6, so Sost 1 gives 0x7F and Sost 0
            // gives 0.
            for (int i = 0; i < COUNT_BLINKERS; i++)
            {
                data[0] |= (ushort)(Sost << (i));
            }
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, 1, data) != null;
        }

        /// <summary>
        /// Установить состояние выбранного  проблескового маяка
        /// </summary>
        /// <param name="Sost"></param>
        /// <returns></returns>
        public bool SetSostBlinkers(int numBlinker, int Sost)
        {
            ushort addr = 0x120;
            UInt16[] data = { 0 };
            // Argument order is (numBlinker, Sost), the reverse of SetSostDiod. All other blinker
            // bits are written as 0.
            data[0] |= (ushort)(Sost << (numBlinker));
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, 1, data) != null;
        }

        #endregion

        #region Описание работы с файлами


        public byte[] OpenFile(byte typeOpen, string pathFile)
        {
            ushort addrFun = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_OPEN_FILE;
            // Request data is typeOpen, the ASCII path bytes, then a zero. Example: "/a" gives
            // [typeOpen, '/', 'a', 0], 4 bytes. ASCII encoding turns non-ASCII characters into
            // '?'.
            var b = System.Text.Encoding.ASCII.GetBytes(pathFile);
            byte[] data = new byte[1 + b.Length + 1];
            data[0] = typeOpen;
            Array.Copy(b, 0, data, 1, b.Length);
            //!!!! обязательно ставим 0 в конец
            data[data.Length - 1] = 0;
            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65, addrFun, data.Length, data, 1000, 2);
        }

        public byte[] CloseFile(byte id)
        {
            ushort addrFun = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_CLOSE_FILE;
            byte[] data = new byte[1];
            data[0] = id;
            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65, addrFun, data.Length, data, 1000, 2);
        }

        /// <summary>
        /// Длина блока не должна превышать 235 байт
        /// </summary>
        /// <param name="id"></param>
        /// <param name="offset"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public byte[] SetBlockFile(byte id, int offset, byte[] data, int lenghtData)
        {
            ushort addrFun = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_WRITE_FILE;
            // Layout is the id byte, 4 offset bytes from Convert.GetByte, then lenghtData payload
            // bytes; with the 235-byte limit the request data is at most 240 bytes.
            byte[] dataN = new byte[5 + lenghtData];
            dataN[0] = id;
            //прямой порядок передачи байт! Motoral из модбаса обратный
            Array.Copy(Convert.GetByte(offset), 0, dataN, 1, 4);
            // Array.Copy throws if lenghtData exceeds data.Length.
            Array.Copy(data, 0, dataN, 5, lenghtData);

            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65, addrFun, dataN.Length, dataN, 1000, 2);
        }

        public bool SetFileConfiguration(FileStream fileFk)
        {
            //Читаем конфиг
            byte[] id = OpenFile(0, @"/PRJ/project.bin");
            if (id == null)
                return false;
            // The buffer size matches SetBlockFile's 235-byte limit. Only the first lenghtCurRead
            // bytes of it are sent, so the last, shorter chunk carries no stale bytes.
            byte[] B = new byte[235];
            int offset = 0;

            // offset counts from 0 while Read continues from the stream's current position, so the
            // stream is expected to be at its start. Example: a 500-byte file goes out as 235, 235
            // and 30 bytes at offsets 0, 235 and 470.
            while (offset < fileFk.Length)
            {
                int lenghtCurRead = fileFk.Read(B, 0, 235);

                // Each chunk is tried up to three times. After the third failure the method closes
                // the file and returns false without applying it.
                for (int j = 3, i = 1; i <= j; i++)
                {
                    if (SetBlockFile(id[0], offset, B, lenghtCurRead) != null)
                        break;
                    if (i == j)
                    {
                        CloseFile(id[0]);
                        return false;
                    }
                }
                offset += lenghtCurRead;
            }
            // The file is closed before it is applied. ApplyFileConfig's response is ignored, so
            // true means only that every chunk was accepted.
            CloseFile(id[0]);
            ApplyFileConfig(0);
            return true;
        }
        public bool SetFileConfiguration(byte[] fileFk)
        {
            // Same chunking, retry and apply sequence as the FileStream overload, over a
            // MemoryStream that always starts at position 0.
            Stream s = new MemoryStream(fileFk);
            //Читаем конфиг
            byte[] id = OpenFile(0, @"/PRJ/project.bin");
            if (id == null)
                return false;
            byte[] B = new byte[235];
            int offset = 0;

            while (offset < fileFk.Length)
            {
                int lenghtCurRead = s.Read(B, 0, 235);

                for (int j = 3, i = 1; i <= j; i++)
                {
                    if (SetBlockFile(id[0], offset, B, lenghtCurRead) != null)
                        break;
                    if (i == j)
                    {
                        CloseFile(id[0]);
                        return false;
                    }
                }
                offset += lenghtCurRead;
            }
            CloseFile(id[0]);
            ApplyFileConfig(0);
            return true;
        }
        /// <summary>
        /// Обязательно после загрузки файла конфига его нужно применить. На одну картинку будет 2 действия. 
        /// Запись на флешку с последующей соостветсвенно перезагрузкой или применение в ОЗУ. Тоже на флешку и соостветсвенно будет применено соотвественно
        /// </summary>
        /// <param name="typeApply">0-примениться сразу, 1- применяется после перезагрузки</param>
        /// <returns></returns>
        public byte[] ApplyFileConfig(byte typeApply = 0)
        {
            // typeApply is the only data byte sent and the raw response is returned;
            // SetFileConfiguration always passes 0.
            ushort addrFun = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_APPLY_PROJECT;
            byte[] data = new byte[1];
            data[0] = typeApply;
            return modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65, addrFun, data.Length, data, 1000, 2);
        }
        #endregion

        #region Команды файла тестирования CAN


        #region Новые команды
        /// <summary>
        /// Перейти в режим тестирования CAN. С заменой настроек репликатора 
        /// </summary>
        /// <returns></returns>
        public bool SetModeTestCan()
        {
            // Writes 1 to register 0x2012.
            ushort addr = 0x2012;
            UInt16[] data = { 0 };
            data[0] = (ushort)1;
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, 1, data) != null;
        }

        public bool SetSpeedTestCan(ushort numSpeed)
        {
            // numSpeed is written unchanged to register 0x2020.
            ushort addr = 0x2020;
            UInt16[] data = { 0 };
            data[0] = numSpeed;
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, 1, data) != null;
        }
        #endregion
        /// <summary>
        /// Вернуть стандартные настройки
        /// </summary>
        /// <returns></returns>
        public bool ResetModeTestCan()
        {
            // Writes the value 0x2015 into register 0x0001, ignores the response and always
            // returns true.
            UInt16[] data = { 0 };
            data[0] = (ushort)0x2015;
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x0001, 1, data);
            return true;
        }
        #endregion

    }
}
