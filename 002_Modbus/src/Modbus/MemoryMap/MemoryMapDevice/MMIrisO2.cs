/*
 * Maps one device type (the id set in the constructor) onto Modbus registers for the MMIris base,
 * reading and writing through the inherited modbusTransport. Settings are described by the
 * IrisO2Ust tables, which give each setting id an address and a byte size. Blocks from
 * IrisO2Ust.ListBuffersUsts are read as one contiguous run by GetUstsCons and written back by
 * SetListSettings, using the same layout: one register per two-byte setting, two per four-byte
 * setting, and one per dummy or unknown entry. The other members read or write fixed registers for
 * discrete outputs, AOS floats, oscillogram records, firmware slot and AOS types, and return null,
 * -1, 0 or false when a read fails.
 */
using Modbus.ModbusClient.MemoryMapDevice;
using Modbus.ModbusClientNS;
using Modbus.Utility;
using Convert = Modbus.Utility.Convert;
using IrisTransport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Each property override returns a constant, except IdDevice, which returns the field set in
    /// the constructor.
    /// </summary>
    public class MMIrisO2 : MMIris
    {
        public override uint IdDevice              { get => idDevice_; }       // 30
        public override int COUNT_DI { get => 16; }                                 // 16
        public override int COUNT_DO { get => 3; }                                  // 3
        public override int ADDR_MAXIM { get => 352; }  

        public override int COUNT_ADC               { get => 8; }               // 8
        public override int StartAddrAosData        { get => 4352; }            // 4352
        /// <summary>
        /// 24 * 4 gives 96 and 16 * 4 below gives 64; both are fixed per-block lengths next to
        /// their start addresses.
        /// </summary>
        public override int LengthOneData           { get => 24 * 4; }          // 24 * 4 
        public override int StartAddrAosSettings    { get => 5376; }            // 5376
        public override int LengthOneSetting        { get => 16 * 4; }          // 16 * 4
        public override int StartAddrAosDcSettings  { get => 5888; }            // 5888



        /// <summary>
        /// base() runs first, so these assignments replace whatever the base constructor put in the
        /// two AOS base addresses; GetAOSSecondary later reads from 1536.
        /// </summary>
        public MMIrisO2() : base()
        {
            idDevice_ = (uint)MemoryMapId.MB_ID_IRIS_O2;
            BASE_ADDR_AOS_ADC = 1536;
            BASE_ADDR_AOS_SECONDARY = 1536;
        }

        /// <summary>
        /// Unlike GetUstsCons, this sends one request per id through GetUstObj, so a failed read
        /// puts -1 in that slot and the loop goes on instead of returning null. The cast throws
        /// InvalidCastException if objIdUst is not an IrisO2IdUst array.
        /// </summary>
        public override int[] GetUstsConsReadEachAddr(object objIdUst)
        {
            IrisO2IdUst[] usts = (IrisO2IdUst[])objIdUst;
            int[] result = new int[usts.Length];
            for (int i = 0; i < usts.Length; i++)
            {
                // GetHashCode turns the boxed number into an int; for the built-in integer types
                // of up to 32 bits this is the number itself, with a uint above int.MaxValue
                // wrapping negative.
                int value = GetUstObj((int)usts[i]).GetHashCode();
                result[i] = value;
            }
            return result;
        }

        /// <summary>
        /// Writes 6 to register 1 with the longer 10000 timeout; the reply from SendRequest2 is not
        /// examined, so the method returns true either way.
        /// </summary>
        public override bool DeleteAllOscill()
        {
            ushort[] val = { 6 };

            modbusTransport.SendRequest2(MB_Functions.MB_WRITE_SINGLE_REGISTER, (ushort)1, val.Length, val, 10000, 1);
            return true;
        }

        /// <summary>
        /// Builds an array indexed by setting id, so callers can use data[(int)id]; ids that appear
        /// in no block stay 0. If any block read fails, the whole call returns null.
        /// </summary>
        public override int[] GetSettings()
        {
            int[] result = new int[161];
            for (int i = 0; i < IrisO2Ust.ListBuffersUsts.Count; i++)
            {
                int[] listSettings = GetUstsCons(IrisO2Ust.ListBuffersUsts[i]);
                if (listSettings == null)
                    return null;
                for (int j = 0; j < listSettings.Length; j++)
                {
                    // Dummy slots take up a register in the block but have no id slot of their
                    // own. For block {A, dummy, B}, listSettings[0] goes to result[(int)A] and
                    // listSettings[2] to result[(int)B].
                    if (IrisO2Ust.ListBuffersUsts[i][j] != IrisO2IdUst.IRISO2_ID_SET_dummy)
                        result[(int)IrisO2Ust.ListBuffersUsts[i][j]] = listSettings[j];
                }
            }
            return result;
        }

        /// <summary>
        /// &amp;= keeps going after a failed block, so every block is still written and the result
        /// is false if any block write failed.
        /// </summary>
        public override bool SetSettings(int[] data, bool isAccessSettings = true, ACCESS_LEVEL acl = ACCESS_LEVEL.ACL_1_WRITE)
        {
            bool result = true;

            for (int i = 0; i < IrisO2Ust.ListBuffersUsts.Count; i++)
            {
                result &= SetListSettings(IrisO2Ust.ListBuffersUsts[i], data);
            }
            return result;
        }

        /// <summary>
        /// Reads one contiguous register run that starts at the address of the first id. An empty
        /// array throws at usts[0].
        /// </summary>
        public override int[] GetUstsCons(object objIdUst)
        {
            IrisO2IdUst[] usts = (IrisO2IdUst[])objIdUst;
            int[] result = new int[usts.Length];

            ushort addr = IrisO2Ust.GetAddrSetting(usts[0]);

            SettingsNew[] listUst = IrisO2Ust.GetSettings();            // получаем список настроек
            // length starts at one register per entry; the loop adds one more for each four-byte
            // setting. Dummy and null-table entries keep their single register. Example: {word A,
            // dword B, dummy} gives 3 + 1 = 4 registers.
            int length = usts.Length;
            for (int i = 0; i < usts.Length; i++)                      // узнаём длину блока
            {
                if (usts[i] != IrisO2IdUst.IRISO2_ID_SET_dummy)
                {
                    if (listUst[(int)usts[i]] == null) continue;
                    if (listUst[(int)usts[i]].byteSize == 4)
                        length++;
                }
            }

            byte[] recivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addr, length);

            if (recivedData == null) return null;

            int toListIndex = 0;
            for (int i = 0; i < usts.Length; i++)                   // преобразуем данные, выбирая нужные
            {
                // Skipped entries still advance one register and leave result[i] at 0, which keeps
                // the following values aligned with the layout counted above.
                if (usts[i] == IrisO2IdUst.IRISO2_ID_SET_dummy || listUst[(int)usts[i]] == null)
                {
                    toListIndex++;
                    continue;
                }
                if (listUst[(int)usts[i]].byteSize == 4)
                {
                    // Registers are two bytes wide, so register index toListIndex starts at byte
                    // toListIndex * 2. In the example above, B is read from bytes 2 to 5 and the
                    // dummy sits at register 3.
                    result[i] = Convert.GetDWord(recivedData, toListIndex * 2);
                    toListIndex += 2;
                }
                else
                {
                    result[i] = Convert.GetWord(recivedData[toListIndex * 2], recivedData[toListIndex * 2 + 1]);
                    toListIndex += 1;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads byteSize / 2 registers at the setting's address. A failed read returns a boxed int
        /// -1. A size other than 2 or 4 returns a boxed uint 0, so callers get differently typed
        /// boxes depending on the case.
        /// </summary>
        public override object GetUstObj(int idUst)
        {
            uint result = 0;
            SettingsNew set = IrisO2Ust.GetSetting(idUst);
            byte[] recivedData;

            recivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, set.AddrMb, (int)(set.byteSize / 2));

            if (recivedData == null) return -1;
            if (set.byteSize == 4)
                return Convert.GetDWord(recivedData, 0);
            else if (set.byteSize == 2)
                return Convert.GetWord(recivedData, 0);
            else
                return result;
        }

        /// <summary>
        /// Same as the override above, but it addresses the device number addrMb on the given port,
        /// with its own timeout and retry arguments. The two-byte result is boxed as int, which
        /// matches the (int) unboxing in GetFastSettings.
        /// </summary>
        public object GetUstObj(ref ITransport serialPort, uint addrMb, int idUst)
        {
            uint result = 0;
            SettingsNew set = IrisO2Ust.GetSetting(idUst);
            byte[] recivedData;

            recivedData = modbusTransport.SendRequestToPort(ref serialPort, addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, set.AddrMb, (int)(set.byteSize / 2), null, 500, 3);

            if (recivedData == null) return -1;
            if (set.byteSize == 4)
                return Convert.GetDWord(recivedData, 0);
            else if (set.byteSize == 2)
                return (int)Convert.GetWord(recivedData, 0);
            else
                return result;
        }

        /// <summary>
        /// GetDWord(val) splits the value into words. size is 1 for a two-byte setting and 2 for a
        /// four-byte one, so only the leading size words of values are sent.
        /// </summary>
        public override bool SetUst(int idUstt, int val)
        {
            int idUst = idUstt;
            byte[] recivedData;
            ushort[] values = Convert.GetDWord(val);

            ushort addrMb = IrisO2Ust.GetAddrSetting((IrisO2IdUst)idUst);

            int size = (int)(IrisO2Ust.GetSetting(idUstt).byteSize / 2);

            recivedData = modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addrMb, size, values);
            if (recivedData != null && recivedData.Length >= 3 && recivedData[0] == 0xFF && recivedData[1] == 0xFF && recivedData[2] == 0x80)
                return false; // ответ валидный, но это обозначает размер больше, чем может значение иметь
            // Apart from the FF FF 80 reply, any non-null reply counts as success.
            return recivedData != null;

        }

        /// <summary>
        /// Encoding.Default depends on the platform (UTF-8 on .NET Core, the system ANSI code page
        /// on .NET Framework), so the same name can give different bytes. A null val throws in
        /// GetBytes.
        /// </summary>
        public override bool SetBluetothName(string val)
        {
            byte[] data = new byte[12];
            // Names longer than 12 bytes are cut to 12. Shorter ones leave the rest of the
            // buffer zero, since a new byte array starts zeroed.
            byte[] nameBytes = Encoding.Default.GetBytes(val);
            Array.Copy(nameBytes, data, Math.Min(data.Length, nameBytes.Length)); // дополняем до 12 байт нулями
            ushort[] values = new ushort[6];
            // Each register packs two neighbouring name bytes, with the odd-index byte passed
            // first. For the name "AB", values[0] is GetWord('B', 'A'). The six registers are
            // written as one run starting at btname0's address.
            values[0] = Convert.GetWord(data[1], data[0]);
            values[1] = Convert.GetWord(data[3], data[2]);
            values[2] = Convert.GetWord(data[5], data[4]);
            values[3] = Convert.GetWord(data[7], data[6]);
            values[4] = Convert.GetWord(data[9], data[8]);
            values[5] = Convert.GetWord(data[11], data[10]);
            ushort addrMb = IrisO2Ust.GetAddrSetting(IrisO2IdUst.IRISO2_ID_SET_btname0);
            byte[] receivedData = modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addrMb, values.Length, values);
            if (receivedData != null && receivedData.Length >= 3 && receivedData[0] == 0xFF && receivedData[1] == 0xFF && receivedData[2] == 0x80)
                return false; // ответ валидный, но это обозначает размер больше, чем может значение иметь
            return receivedData != null;
        }

        /// <summary>
        /// Builds the register image for one block in the same layout GetUstsCons reads, then
        /// writes it in one request at the first id's address. data is indexed by setting id, as
        /// GetSettings returns it, so it must be long enough for the largest id in the block.
        /// </summary>
        private bool SetListSettings(IrisO2IdUst[] idUsts, int[] data)
        {
            List<ushort> values = new List<ushort>();

            int length = 0;
            for (int i = 0; i < idUsts.Length; i++)
            {
                if (idUsts[i] == IrisO2IdUst.IRISO2_ID_SET_dummy || IrisO2Ust.GetSetting(idUsts[i]) == null)
                {
                    // Dummy and unknown ids are written as a 0 register so that later settings
                    // keep their addresses.
                    values.Add(0);
                    length++;
                    continue;
                }
                if (IrisO2Ust.GetSetting(idUsts[i]).byteSize == 4)
                {
                    ushort[] dataUst = Convert.GetWords(data[(int)idUsts[i]]);
                    values.Add(dataUst[0]); length++;
                    values.Add(dataUst[1]); length++;
                }
                else
                {
                    // A two-byte setting keeps only the low 16 bits of the int.
                    values.Add((ushort)data[(int)idUsts[i]]);
                    length++;
                }
            }

            ushort addrMb = IrisO2Ust.GetAddrSetting(idUsts[0]);
            if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addrMb, length, values.ToArray()) == null)
                return false;
            return true;
        }

        public override float[] GetAOSSecondary()
        {
            // 13 floats take 26 registers, which is what the request length 13 * 2 asks for. Float
            // i is decoded from bytes i * 4 to i * 4 + 3.
            int count = 13;                //количество данных float (12 адсов + 1 ацп) 4 + 4 * 4 = 52


            int addr = this.BASE_ADDR_AOS_SECONDARY;
            byte[] recivedData;

            float[] result = new float[count];

            recivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, 13 * 2);
            if (recivedData == null)
                return null;

            for (int i = 0; i < count; ++i)
            {
                result[i] = Convert.GetFloat(recivedData, i * 4);
            }

            return result;
        }

        /// <summary>
        /// Math.Ceiling(4 / 16.0) is 1, so one register at 321 is read. All four flags come from
        /// byte 0 of the repacked data (k is always 0), as bits 0 to 3.
        /// </summary>
        public override bool[] GetPOOsc()
        {
            bool[] result = new bool[4];
            int addr = 321;
            byte[] recivedData;


            recivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, (ushort)Math.Ceiling(4 / 16.0)); // Количество световых осцилограмм(4)
            if (recivedData == null)
                return null;

            recivedData = Convert.GetByteModbus(recivedData);

            for (int i = 0; i < 4; ++i)
            {
                int k = i / 8;
                result[i] = (recivedData[k] & (1 << i % 8)) > 0;
            }

            return result;
        }

        /// <summary>
        /// COUNT_DO * 4 is 12 flags; Math.Ceiling(12 / 16.0) requests one register at 320.
        /// </summary>
        public override bool[] GetPO()
        {
            int count = COUNT_DO * 4;                //количество данных
            bool[] result = new bool[count]; //новый массив результат
            int addr = 320;
            byte[] recivedData;

            recivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, (ushort)Math.Ceiling(count / 16.0));   // делим на 16 потому что 2 байта это 16 бит
            if (recivedData == null) return null;

            recivedData = Convert.GetByteModbus(recivedData);  // массив упакованных дискретов

            // получим выходы
            for (int i = 0; i < count; ++i)
            {
                // Flag i is bit i % 8 of byte i / 8. For example, flag 9 is bit 1 of byte 1.
                int k = i / 8;          // выбираем биты выходов
                result[i] = (recivedData[k] & (1 << i % 8)) > 0;
            }

            return result;
        }

        /// <summary>
        /// Reads the fast settings one id at a time, so a failed id reads as -1 rather than failing
        /// the whole call.
        /// </summary>
        public override int[] GetFastSettings()
        {
            return GetUstsConsReadEachAddr(IrisO2Ust.FastSettings);
        }
        /// <summary>
        /// Port-directed version: each id is read separately from device addrMb, and a failed read
        /// comes back as -1 in its slot.
        /// </summary>
        public override int[] GetFastSettings(ref IrisTransport.ITransport serialPort, uint addrMb)
        {
            IrisO2IdUst[] indexes = IrisO2Ust.FastSettings;
            int[] result = new int[indexes.Length];
            for (int i = 0; i < indexes.Length; i++)
            {
                object dataUst = GetUstObj(ref serialPort, addrMb, (int)indexes[i]);
                result[i] = (int)dataUst;
            }
            return result;
        }

        /// <summary>
        /// Requests oscillogram info records in batches through user function 65 and parses 21-byte
        /// records. A missing or too short reply, or an exception while parsing, discards
        /// everything and returns null.
        /// </summary>
        public override List<OscillInfomations> GetOscillsList(ushort count, ushort idxBaseOscil, bool isNewVer = false, List<string> DiNameList = null)
        {

            List<OscillInfomations> result = new List<OscillInfomations>();

            const int infosCountForTransaction = 10;

            ushort OscillSaveInfo = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_GET_OSCILLOGRAM_INFO;

            int k = 0;
            while (count > k)
            {
                ushort idx = (ushort)(idxBaseOscil + k);
                // Each batch is at most 10. For count 23 and base 100, the requests are (100, 10),
                // (110, 10) and (120, 3).
                ushort oscCount = (ushort)(((count - k) / infosCountForTransaction) == 0 ? count - k : infosCountForTransaction);
                byte[] tempArr = Convert.GetByte(idx);
                byte[] tempArr1 = Convert.GetByte(oscCount);
                // The 4-byte payload is the start index followed by the batch size, each in the
                // byte order Convert.GetByte gives.
                byte[] Value = new byte[4];
                Value[0] = tempArr[0];
                Value[1] = tempArr[1];
                Value[2] = tempArr1[0];
                Value[3] = tempArr1[1];
                byte[] data = modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65, OscillSaveInfo, Value.Length, Value, 1000, 2);

                // Если полученная информация пустая
                if (data == null || data.Length < 21)
                    return null;

                else
                {
                    try
                    {
                        // k advances per parsed record, not per requested one. If fewer records
                        // come back, the next request starts right after the last one received,
                        // and the loop ends once k reaches count.
                        for (int i = 0; i < (int)(data.Length / 21); i++)
                        {
                            k++;
                            result.Add(new OscillInfomations(data, (int)(i * 21), TypeDeviceIris.TDI_NINJA, null));
                        }
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }
            return result;
        }

        public override int GetFirmWareSlot()
        {
            // Reads one register at 546; -1 marks a failed read.
            ushort addrMB = 546;
            byte[] data = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addrMB, 1);
            if (data == null) return -1;
            return (int)Convert.GetWord(data, 0);
        }


        /// <summary>
        /// Writes to register 0x0131. For numDo 0 to 15, regCount is 1.
        /// </summary>
        public override void SetDo(int numDo, bool val)
        {
            // принимает 3 дискрета (DOs) и информацию о кнопках
            int addrMb = 0x0131;
            double regCount = Math.Ceiling((numDo + 1) / (double)16);
            // The array starts zeroed and is written whole. With val true the word holds only bit
            // numDo (numDo 2 gives 0x0004); with val false the word is 0.
            ushort[] data = new ushort[(int)(regCount == 0 ? 1 : regCount)]; //если будет добавлена информация о кнопках, то эту часть нужно будет изменить
            if (val)
                data[numDo / 16] |= (ushort)(1 << (numDo % 16));

            else
                data[(numDo / 16)] &= (ushort)~(1 << (numDo % 16));

            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, (ushort)addrMb, data.Length, data);
        }
        /// <summary>
        /// Reads the same register that SetTypeRukzak writes. Unlike most readers here, a failed
        /// read returns 0.
        /// </summary>
        public override int GetTypeRukzak()
        {
            ushort addrMb = 0x0536;
            byte[] recivedData;
            int receivedRukzakSize;

            recivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addrMb, 1);

            if (recivedData == null || recivedData.Length == 0)
                return 0;

            receivedRukzakSize = Convert.GetWord(recivedData, 0);
            return receivedRukzakSize;
        }

        /// <summary>
        /// Reads register 0x0252 into rukzType. On failure it returns false and leaves rukzType
        /// unchanged.
        /// </summary>
        public override bool GetTypeRukzakAuto(ref int rukzType)
        {
            ushort addrMb = 0x0252;
            byte[] recivedData;

            recivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addrMb, 1);

            if (recivedData == null || recivedData.Length == 0)
                return false;

            rukzType = Convert.GetWord(recivedData, 0);
            return true;
        }

        public override bool SetTypeRukzak(int value)
        {
            ushort addrMb = 0x0536;

            ushort[] data = { (ushort)value };
            return (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addrMb, 1, data) != null);
        }

        /// <summary>
        /// Each AOS index owns a pair of registers: bind at 0x0530 + 2 * idx and setting at 0x0531
        /// + 2 * idx. For idx 2, these are 0x0534 and 0x0535. -1 marks a failed read.
        /// </summary>
        public override int GetAosTypeBind(int idx)
        {
            ushort addrMb = 0x0530;
            byte[] recivedData;
            int typeBind;

            addrMb += (ushort)(idx * 2);

            recivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addrMb, 1);

            if (recivedData == null || recivedData.Length == 0)
                return -1;

            typeBind = Convert.GetWord(recivedData, 0);

            return typeBind;
        }

        /// <summary>
        /// Reads the second register of the pair described for GetAosTypeBind.
        /// </summary>
        public override int GetAosTypeSetting(int idx)
        {
            ushort addrMb = 0x0531;
            byte[] recivedData;
            int typeSetting;

            addrMb += (ushort)(idx * 2);

            recivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addrMb, 1);

            if (recivedData == null || recivedData.Length == 0)
                return -1;

            typeSetting = Convert.GetWord(recivedData, 0);

            return typeSetting;
        }

        /// <summary>
        /// Writes one register using the write-multiple function; any reply counts as success.
        /// </summary>
        public override bool SetAosTypeBind(int idx, int value)
        {
            ushort addrMb = 0x0530;

            addrMb += (ushort)(idx * 2);

            ushort[] data = { (ushort)value };
            return (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addrMb, 1, data) != null);
        }

        /// <summary>
        /// Counterpart of SetAosTypeBind for the second register of the pair.
        /// </summary>
        public override bool SetAosTypeSetting(int idx, int value)
        {
            ushort addrMb = 0x0531;

            addrMb += (ushort)(idx * 2);

            ushort[] data = { (ushort)value };
            return (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addrMb, 1, data) != null);
        }

        /// <summary>
        /// Reads two registers at 592 and combines them into one double word.
        /// </summary>
        public override int GetDurationOsc()
        {
            ushort addrMb = 592;
            byte[] recivedData;
            int durationOsc;

            recivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addrMb, 2);
            // -1 marks a failed read, as in GetFirmWareSlot.
            if (recivedData == null) return -1;

            durationOsc = Convert.GetDWord(recivedData, 0);
            return durationOsc;
        }

        /// <summary>
        /// Register 1 also receives 6 in DeleteAllOscill and 5 in UpdatePOEsp. This method writes
        /// 11 and, unlike those two, reports whether a reply came back.
        /// </summary>
        public override bool ApplyUsts()
        {
            ushort addrMb = 1;
            ushort[] values = new ushort[1];
            values[0] = 11;
            byte[] receivedData = modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addrMb, values.Length, values);
            return (receivedData != null);
        }
        /// <summary>
        /// Returns only the second byte of the reply from register 544, not the whole word; -1
        /// marks a failed read.
        /// </summary>
        public override int GetResUpdateEsp32()
        {
            int addrMb = 544;
            byte[] recivedData;
            int receivedRukzakSize;

            recivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addrMb, 1);

            if (recivedData == null)
                return -1;

            receivedRukzakSize = recivedData[1];
            return receivedRukzakSize;
        }


        /// <summary>
        /// Result slots 4 to 7 read device channels 0 to 3 again, so slot 5 holds the same channel
        /// as slot 1.
        /// </summary>
        public override AdcChanelsData[] GetAdcChanelsData()
        {
            AdcChanelsData[] result = new AdcChanelsData[COUNT_ADC];

            for (int i = 0; i < COUNT_ADC; i++)
            {
                int numAdcDev = i;
                if (i >= 4) numAdcDev -= 4;
                result[i] = new AdcChanelsData();
                result[i] = GetAdcChanelData(numAdcDev);
            }
            return result;
        }

        /// <summary>
        /// Result slots 4 to 7 read settings 8 to 11. For example, slot 5 reads setting 9.
        /// </summary>
        public override AdcChanelsSettings[] GetAdcChanelsSettings()
        {
            AdcChanelsSettings[] result = new AdcChanelsSettings[COUNT_ADC];

            for (int i = 0; i < COUNT_ADC; i++)
            {
                int numAdcSets = i;
                if (i >= 4) numAdcSets += 4;
                result[i] = new AdcChanelsSettings(20);
                result[i] = GetAdcChanelSetting(numAdcSets);
            }
            return result;
        }
        /// <summary>
        /// Writes 5 to register 1 and returns true without examining the reply.
        /// </summary>
        public override bool UpdatePOEsp()
        {
            ushort addrMb = 1;
            ushort[] values = new ushort[1];
            values[0] = 5;
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, addrMb, values.Length, values);
            return true;
        }
    }
}
