/*
 * Talks to one device over Modbus holding registers and a user function 65 channel, turning
 * register addresses, bit fields and packed values into .NET types and back. Most methods build
 * one request through modbusTransport, check the reply for null, and decode bytes with
 * Modbus.Utility.Convert; a missing reply becomes null, 0, -1, false or an empty string depending
 * on the method. Settings are addressed by IrisSoptIdUst ids: IrisSoptUst supplies each id's
 * register address and size, and arrays of ids describe consecutive register runs whose values
 * land in int arrays indexed by id value. Register 1 takes single-value command codes, such as
 * those sent by PuskOscill, RestartDevice and SaveTableCalibr. File transfer runs OpenFile,
 * repeated block reads or writes, then CloseFile, and a configuration upload ends with
 * ApplyFileConfig.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using IrisTransport;
using Modbus.ModbusClient.MemoryMapDevice;
using Modbus.ModbusClientNS;
using Modbus.Utility;
using Convert = Modbus.Utility.Convert;

namespace Modbus.MemoryMap.MemoryMapDevice;

public class MMIrisSopt : MMBaseDevice
{
    /// <summary>
    /// Three id blocks that GetSettingsForService reads, one request per block; each block's ids
    /// name consecutive registers starting at the first id's address, and each id is also the index
    /// its value is stored under.
    /// </summary>
    private List<IrisSoptIdUst[]> serviceUsts = new List<IrisSoptIdUst[]>
    {
        IrisSoptUst.s_pSETTINGS_0x0300_0x030E,
        IrisSoptUst.s_pSETTINGS_0x0315_,
        IrisSoptUst.s_pSETTINGS_0x03B0_0x03BA
    };
    /// <summary>
    /// Number of bind/type register pairs starting at register 1328; GetAosBpSettings reads 3 × 2 =
    /// 6 registers, and pair idx sits at 1328 + 2·idx and 1329 + 2·idx.
    /// </summary>
    private const int MAX_BP_AOS_COUNT = 3;
    /// <summary>
    /// Public register numbers for callers; within this class GetPO reads register 320 by literal,
    /// the same number as MMADDR_PROTECT_STATE.
    /// </summary>
    public const ushort MMADDR_PO_STATE = 318;

    public const ushort MMADDR_SIGNALS_OUT = 319;

    public const ushort MMADDR_PROTECT_STATE = 320;

    /// <summary>
    /// These counts size the result arrays and the register counts of the bit readers: COUNT_DI 15
    /// needs Math.Ceiling(15/16) = 1 register while COUNT_BIS 24 needs 2, and COUNT_SIGN_DIAG sets
    /// how many flags GetSignalssSelfDiagnostic collects.
    /// </summary>
    public override int COUNT_BLINKERS => 7;

    public override int COUNT_ADC => 6;

    public override int COUNT_AOS => 12;

    public override int COUNT_DI => 15;

    public override int COUNT_DO => 4;

    public override int COUNT_BOS => 11;

    public override int COUNT_DIODS => 6;

    public override int COUNT_BIS => 24;

    public override int COUNT_SIGN_DIAG => 17;

    /// <summary>
    /// First register of 14 records of 8 registers each that GetMaximetr and GetMaximetrs read;
    /// record n starts at 360 + 8·n, so record 13 ends at register 471.
    /// </summary>
    public override int ADDR_MAXIM => 360;
    /// <summary>
    /// Per-channel data blocks lie LengthOneData = 96 registers apart from register 4352, so
    /// channel 2 starts at 4352 + 192 = 4544; GetAdcChanelData also uses 96 as the number of
    /// registers to read.
    /// </summary>
    public override int StartAddrAosData => 4352;
    public override int LengthOneData => 96;
    /// <summary>
    /// Per-channel calibration blocks lie LengthOneSetting = 256 registers apart from 5344 (channel
    /// 5 starts at 6624); inside a block register 0 holds OffsetAdc, 2 Ku1, then 20-float tables
    /// LeftGran from 4, KoefK from 44 and KoefB from 84, then OffsetAdcT at 124 and KuT at 126.
    /// </summary>
    public override int StartAddrAosSettings => 5344;
    /// <summary>
    /// The cos table holds 30 LeftGran floats in registers 7936-7995 and 30 KoefB floats from 7996,
    /// which is why SetKoefBRangeCos adds 60.
    /// </summary>
    public override int StartAddrSettingsCos => 7936;
    public override int LengthOneSetting => 256;

    /// <summary>
    /// Returns the id stored by the constructor, not one read from the device; GetId asks the
    /// device.
    /// </summary>
    public override uint IdDevice => idDevice_;

    public MMIrisSopt()
    {
        // Setting the base field here makes IdDevice report MB_ID_IRIS_SOPT before any request is
        // made.
        idDevice_ = (uint)MemoryMapId.MB_ID_IRIS_SOPT;
    }
    /// <summary>
    /// Reads the single register at the base class's ADDR_ID_DEVICE and joins its two bytes into a
    /// word; a missing reply gives 0.
    /// </summary>
    public override ushort GetId()
    {
        ushort id = 0;
        byte[] rets = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)ADDR_ID_DEVICE, 1, null);
        if (rets != null)
        {
            id = Utility.Convert.GetWord(rets[0], rets[1]);
        }

        return id;
    }

    /// <summary>
    /// Reads the two registers after the id register and combines the four reply bytes into one
    /// 32-bit value from offset 0.
    /// </summary>
    public override int GetSerialNum()
    {
        return Utility.Convert.GetDWord(
            modbusTransport.SendRequest(
                MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)(ADDR_ID_DEVICE + 1), 2, null), 0);
    }

    /// <summary>
    /// Splits the number into 16-bit words with Convert.GetWords and writes them in one
    /// multi-register write to the two registers GetSerialNum reads; the reply is not checked.
    /// </summary>
    public override void SetSerialNum(uint SerialNum)
    {
        ushort[] serialNum = Utility.Convert.GetWords(SerialNum);
        modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, (ushort)(ADDR_ID_DEVICE + 1),
            serialNum.Length, serialNum);
    }

    /// <summary>
    /// Only text that uint.TryParse accepts is sent, so a negative, non-numeric or over 4294967295
    /// string is dropped without any request or error.
    /// </summary>
    public override void SetSerialNum(string SerialNum)
    {
        if (uint.TryParse(SerialNum, out uint res))
            SetSerialNum(res);
    }

    // версия ПО
    public override string GetVersionPO()
    {
        // An empty string is the result when the device does not answer or returns fewer than six
        // bytes.
        string ver = "";
        int addr = 0;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, 261, 3, null);
        if (resp != null && resp.Length >= 6)
        {
            // The first register packs the version as 5/5/6 bits. Example: bytes 0x08,0x45 give
            // 1.1.5. The second register is the revision.
            int resV = resp[addr] >> 3;
            int resR = (resp[addr] << 2 | (resp[addr + 1] >> 6)) & 0x1f;
            int resP = resp[addr + 1] & 0x3f;
            int resRS = Convert.GetWord(resp[2], resp[3]);
            ver = resV.ToString() + "." + resR.ToString() + "." + resP.ToString() + "." + resRS.ToString();
        }

        return ver;
    }

    // ревизия ПО
    public override int GetVersionPORev()
    {
        // Same three-register read as GetVersionPO, returning just the revision word from bytes 2
        // and 3, or 0 when the reply is missing or shorter than six bytes; a real revision of 0
        // looks the same.
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, 261, 3, null);
        if (resp != null && resp.Length >= 6)
        {
            return Convert.GetWord(resp[2], resp[3]);
        }

        return 0;
    }

    public override string GetVersionBLE()
    {
        string verBLE = "";
        int addr = 0;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, 2304, 4, null);
        if (resp != null && resp.Length >= 8)
        {
            int resVvbl = Convert.GetWord(resp[addr], resp[addr + 1]);
            addr += 2;
            int resVml = Convert.GetWord(resp[addr], resp[addr + 1]);
            addr += 2;
            int resVsl = Convert.GetWord(resp[addr], resp[addr + 1]);
            addr += 2;
            int resVRS = Convert.GetWord(resp[addr], resp[addr + 1]);
            addr += 2;
            verBLE = resVvbl.ToString() + "." + resVml.ToString() + "." + resVsl.ToString() + "." + resVRS.ToString();
        }

        return verBLE;
    }

    /// <summary>
    /// Same four-register read as GetVersionBLE; only the fourth word, bytes 6 and 7, is returned,
    /// and 0 stands for both failure and a revision of 0.
    /// </summary>
    public override int GetVersionBLERev()
    {
        int addr = 0;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, 2304, 4, null);
        if (resp != null && resp.Length >= 8)
        {
            ushort resVvbl = Convert.GetWord(resp[addr], resp[addr + 1]);
            addr += 2;
            ushort resVml = Convert.GetWord(resp[addr], resp[addr + 1]);
            addr += 2;
            ushort resVsl = Convert.GetWord(resp[addr], resp[addr + 1]);
            addr += 2;
            ushort resVRS = Convert.GetWord(resp[addr], resp[addr + 1]);
            addr += 2;
            return resVRS;
        }

        return 0;
    }

    /// <summary>
    /// Register 259 packs day (top 5 bits of byte 0), month (low 3 bits of byte 0 plus top bit of
    /// byte 1) and year offset from 2000 (low 7 bits of byte 1); register 260 holds minute then
    /// hour.
    /// </summary>
    public override DateTime GetDateTimeProductionDevice()
    {
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, 259, 2, null);
        if (resp == null) return default(DateTime);
        int addr = 0;
        // Example: bytes 0x0A, 0x85 give day 0x0A >> 3 = 1, month ((0x0A << 1) | 1) & 0xF = 5 and
        // year 2000 + 5, the exact bytes SetDateTimeProductionDevice writes for those values.
        int resD = resp[addr] >> 3;
        int resMO = (resp[addr] << 1 | (resp[addr + 1] >> 7)) & 0xf;
        int resY = 2000 + (resp[addr + 1] & 0x7F);
        addr += 2;
        int resM = resp[addr];
        addr++;
        int resH = resp[addr];
        // A zero day or month would make the DateTime constructor throw, so they are raised to 1;
        // other out-of-range values such as month 13 or hour 25 still throw, since this method has
        // no try block.
        if (resD == 0) resD = 1;
        if (resMO == 0) resMO = 1;
        return new DateTime(resY, resMO, resD, resH, resM, 0);
    }

    /// <summary>
    /// Inverse of GetDateTimeProductionDevice: the 5/4/7-bit date goes into bytes 0-1, minute and
    /// hour into bytes 2-3, and seconds are dropped. The year must lie from 2000 to 2127 to fit the
    /// 7-bit field.
    /// </summary>
    public override void SetDateTimeProductionDevice(DateTime dateTime)
    {
        byte[] dateTimeRes = new byte[4];
        int addr = 0;
        // Day << 3 fills the top five bits (day 31 gives 248, still one byte); the next line keeps
        // them and puts the three high bits of the month below.
        dateTimeRes[addr] = (byte)(dateTime.Day << 3);
        dateTimeRes[addr] = (byte)((dateTimeRes[addr] & 0xF8) | (dateTime.Month >> 1));
        addr++;
        // The month's lowest bit becomes bit 7 of byte 1, then the year offset takes bits 0-6; for
        // day 1, month 5 and year offset 5 the bytes are 0x0A and 0x85.
        dateTimeRes[addr] = (byte)((dateTime.Month & 0x01) << 7);
        dateTimeRes[addr] = (byte)((dateTimeRes[addr] & 0x80) | (dateTime.Year - 2000));
        addr++;
        dateTimeRes[addr] = (byte)dateTime.Minute;
        addr++;
        dateTimeRes[addr] = (byte)dateTime.Hour;
        ushort[] data = new ushort[2];
        // Bytes 0-1 and 2-3 each become one register value through Convert.GetWord(byte[], offset)
        // before the two-register write to 259.
        data[0] = (ushort)Convert.GetWord(dateTimeRes, 0);
        data[1] = (ushort)Convert.GetWord(dateTimeRes, 2);
        modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, 259, 2, data);
    }



    // дата и время производства ПО
    public override DateTime GetDateTimeProductionPO()
    {
        // Only register 263 is read; it uses the same 5/4/7 bit layout as
        // GetDateTimeProductionDevice, but the month field is stored one lower, so 0x0A, 0x85
        // decode here to day 1, month 6, year 2000 + 5.
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, 263, 1, null);
        if (resp == null) return default(DateTime);
        int addr = 0;
        DateTime res = default(DateTime);
        // A day of 0 or any invalid combination makes the constructor throw; the exception is
        // swallowed and default(DateTime) comes back, the same value as for no reply.
        try
        {
            int resD = resp[addr] >> 3;
            int resMO = (((resp[addr] << 1) | (resp[addr + 1] >> 7)) & 0x0f) + 1;
            int resY = 2000 + (resp[addr + 1] & 0x7F);
            res = new DateTime(resY, resMO, resD);
        }
        catch (Exception)
        {
        }

        return res;
    }

    /// <summary>
    /// Reads eight registers from 264, the block SynchTime writes: millisecond, second, minute,
    /// hour, day of week, day, month, year, each a big-endian 16-bit value.
    /// </summary>
    public override DateTime GetDateTime()
    {
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, 264, 8, null);
        // The reply must be exactly 16 bytes; anything else returns default(DateTime).
        if (resp == null || resp.Length != 16) return default(DateTime);
        int addr = 0;
        // Parsing starts at the last byte and walks back two bytes per field, so byte pair 14-15
        // is the year and pair 0-1 the millisecond.
        addr = 15;
        int resY = (resp[addr - 1] << 8) | resp[addr];
        addr -= 2;
        int resM = (resp[addr - 1] << 8) | resp[addr];
        addr -= 2;
        int resD = (resp[addr - 1] << 8) | resp[addr];
        addr -= 2;
        int resW = (resp[addr - 1] << 8) | resp[addr];
        addr -= 2;
        int resH = (resp[addr - 1] << 8) | resp[addr];
        addr -= 2;
        int resMi = (resp[addr - 1] << 8) | resp[addr];
        addr -= 2;
        int resS = (resp[addr - 1] << 8) | resp[addr];
        addr -= 2;
        int resMls = (resp[addr - 1] << 8) | resp[addr];
        DateTime res;
        // Values that DateTime rejects, such as month 0, make the method return the local clock's
        // DateTime.Now instead of failing.
        try
        {
            res = new DateTime(resY, resM, resD, resH, resMi, resS, resMls);
        }
        catch
        {
            res = DateTime.Now;
        }

        return res;
    }

    /// <summary>
    /// Writes a one-hot mask to register 287, e.g. numBit 3 gives 8; bits 16 and up do not survive
    /// the ushort cast. True when any reply comes back.
    /// </summary>
    public override bool SetTestDiods(int numBit)
    {
        ushort addr = 287;
        ushort[] val = new ushort[1];
        val[0] = (ushort)((int)(1 << numBit));
        return modbusTransport.SendRequest(
                   MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, val.Length, val
               ) != null;
    }

    /// <summary>
    /// Reads four registers from the setting's address and joins all eight bytes with
    /// Convert.GetDDWord; a missing reply or any length other than 8 gives 0.
    /// </summary>
    public override ulong GetUst_Int64(int idUst_)
    {
        ulong ust = 0;
        var idUst = (IrisSoptIdUst)idUst_;
        ushort addr = IrisSoptUst.GetAddrSetting(idUst);
        byte[] ret = null;
        ret = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 4, null);
        if (ret == null)
            return 0;
        if (ret.Length == 8)
            ust = Convert.GetDDWord(ret, 0);
        return ust;
    }

    /// <summary>
    /// Reads one register at the setting's address; null means no reply, and a two-byte reply is
    /// returned as the unsigned word, so values above 32767 stay positive.
    /// </summary>
    public override int? GetIsUst(int idUst)
    {
        int ust = 0;
        var id = (IrisSoptIdUst)idUst;
        ushort addr = IrisSoptUst.GetAddrSetting(id);
        byte[] ret = null;
        ret = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 1, null);
        if (ret == null)
            return null;
        if (ret.Length == 2)
            ust = Convert.GetWord(ret[0], ret[1]);
        else if (ret.Length == 2)
            ust = Convert.GetDWord(ret, 0);
        return ust;
    }
    #region Методы для особой группы устройств
    /// <summary>
    /// The result has 321 slots indexed by IrisSoptIdUst value; slots not covered by serviceUsts or
    /// the three single reads stay 0.
    /// </summary>
    public override int[] GetSettingsForService()
    {
        int[] sett = new int[321];
        for (int i = 0; i < serviceUsts.Count; i++)
        {
            int lenReadReg = serviceUsts[i].Length;
            ushort addr = IrisSoptUst.GetAddrSetting(serviceUsts[i][0]);
            // The register count equals the block's id count and the start is the first id's
            // address, so the ids must name consecutive registers in order. Any block without
            // reply makes the whole result null.
            byte[] resp = modbusTransport.SendRequest(
                MB_Functions.MB_READ_HOLDING_REGISTERS, addr, lenReadReg, null);
            if (resp == null)
                return null;
            for (int j = 0; j < (resp.Length / 2); j++)
            {
                // Register j goes to the slot numbered by the block's j-th id, not to slot j.
                sett[(int)serviceUsts[i][j]] = (int)Convert.GetWord(resp, j * 2);
            }
        }

        // Settings 3, 32 and 39 are read one by one through GetUst, which uses each setting's own
        // size; a failed read stores -1 there while the array is still returned.
        sett[3] = GetUst(3);
        sett[32] = GetUst(32);
        sett[39] = GetUst(39);
        return sett;
    }

    public override int[] GetAosBpSettings()
    {
        // Six registers from 1328 alternate bind and type values, so sett[2·i] is what
        // GetAosTypeBind(i) reads and sett[2·i+1] is GetAosTypeSetting(i); no reply returns null.
        int[] sett = new int[MAX_BP_AOS_COUNT * 2];
        byte[] ret = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, 1328, MAX_BP_AOS_COUNT * 2, null);
        if (ret == null)
            return null;
        for (int i = 0; i < (ret.Length / 2); i++)
            sett[i] = (int)Convert.GetWord(ret, i * 2);
        return sett;
    }

    /// <summary>
    /// Pair idx starts at 1328 + 2·idx, e.g. idx 2 reads register 1332; -1 signals no reply or an
    /// empty one.
    /// </summary>
    public override int GetAosTypeBind(int idx)
    {
        ushort addr = (ushort)(1328 + idx * 2);
        byte[] ret = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 1, null);
        if (ret == null || ret.Length == 0)
            return -1;

        return (int)Convert.GetWord(ret, 0);
    }

    /// <summary>
    /// Second register of pair idx, e.g. idx 2 reads 1333; -1 on no or empty reply.
    /// </summary>
    public override int GetAosTypeSetting(int idx)
    {
        ushort addr = (ushort)(1329 + idx * 2);
        byte[] ret = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 1, null);
        if (ret == null || ret.Length == 0)
            return -1;
        return (int)Convert.GetWord(ret, 0);
    }

    /// <summary>
    /// Writes one register at 1328 + 2·idx with a multiple-register write; value keeps only its low
    /// 16 bits, and true only means some reply arrived.
    /// </summary>
    public override bool SetAosTypeBind(int idx, int value)
    {
        ushort addr = (ushort)(1328 + idx * 2);
        ushort[] data = new ushort[] { (ushort)value };
        var ret = modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, 1, data);
        return ret != null;
    }

    /// <summary>
    /// Same as SetAosTypeBind but for the pair's second register at 1329 + 2·idx.
    /// </summary>
    public override bool SetAosTypeSetting(int idx, int value)
    {
        ushort addr = (ushort)(1329 + idx * 2);
        ushort[] data = new ushort[] { (ushort)value };
        var ret = modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, 1, data);
        return ret != null;
    }

    /// <summary>
    /// Reads three registers from 307 as three unsigned word values; null on no reply.
    /// </summary>
    public override int[] GetAosValues()
    {
        int[] sett = new int[3];
        byte[] ret = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, 307, 3, null);
        if (ret == null)
            return null;
        for (int i = 0; i < (ret.Length / 2); i++)
            sett[i] = (int)Convert.GetWord(ret, i * 2);
        return sett;
    }

    /// <summary>
    /// The array is indexed by IrisSoptIdUst value and has 319 slots; each LoadSettings call fills
    /// the slots of one block and leaves the others untouched.
    /// </summary>
    public override int[] GetSettings()
    {
        int[] sett = new int[319];
        if (!LoadSettings(IrisSoptUst.s_pSETTINGS_0x0300_0x030E, ref sett)) return null;
        if (!LoadSettings(IrisSoptUst.s_pSETTINGS_0x0315_, ref sett)) return null;
        if (!LoadSettings(IrisSoptUst.s_pSETTINGS_0x0345_0x034D, ref sett)) return null;
        if (!LoadSettings(IrisSoptUst.s_pSETTINGS_0x036B_, ref sett)) return null;
        // These reads run in sequence; one failed block gives null.
        if (!LoadSettings(IrisSoptUst.s_pSETTINGS_0x03B0_0x03BA, ref sett)) return null;
        if (!LoadSettings(IrisSoptUst.s_pSETTINGS_0x03D0_0x03D4, ref sett)) return null;
        if (!LoadSettings(IrisSoptUst.s_pSETTINGS_0x03A0_0x03A31, ref sett)) return null;
        if (!LoadSettings(IrisSoptUst.s_pSETTINGS_0x0400_, ref sett)) return null;
        if (!LoadSettings(IrisSoptUst.s_pSETTINGS_0x0500_0x051f, ref sett)) return null;
        // Blocks passed lenWord 2 hold 32-bit values, two registers per id, so twice as many
        // registers are requested for them.
        if (!LoadSettings(IrisSoptUst.s_pSETTINGS_PO_DO_MAT_DWORDS, ref sett, 2)) return null;
        if (!LoadSettings(IrisSoptUst.s_pSETTINGS_380_38E_PO_OSC_DI_RESET, ref sett, 2)) return null;
        if (!LoadSettings(IrisSoptUst.s_pSETTINGS_USER_VIEW_0x0540_0x0547, ref sett)) return null;
        if (!LoadSettings(IrisSoptUst.s_pSETTINGS_101_0x0520_0x052B, ref sett)) return null;
        if (!LoadSettings(IrisSoptUst.s_pSETTINGS_ETH104, ref sett, 2)) return null;
        if (!LoadSettings(IrisSoptUst.s_pSETTINGS_0x4D4_, ref sett, 2)) return null;
        if (!LoadSettings(IrisSoptUst.s_pSETTINGS_DNAMES, ref sett, 2)) return null;

        // Register 1339 is optional: without a reply slot 121 keeps whatever the block loads put
        // there and the array is still returned.
        byte[] ret = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, 1339, 1, null);
        if (ret != null)
        {
            sett[121] = (int)Convert.GetWord(ret, 0); // Размерность
        }

        return sett;
    }

    /// <summary>
    /// objIdUst is cast to IrisSoptIdUst[]; from there the work matches the typed overload below.
    /// </summary>
    public override int[] GetUstsCons(object objIdUst)
    {
        IrisSoptIdUst[] idUsts = (IrisSoptIdUst[])objIdUst;
        int[] res = new int[idUsts.Length];
        ushort addr = IrisSoptUst.GetAddrSetting(idUsts[0]);
        SettingsNew[] settings = IrisSoptUst.GetSettings();
        int regSize = idUsts.Length;
        for (int i = 0; i < idUsts.Length; i++)
        {
            if (idUsts[i] == IrisSoptIdUst.ISOPT_ID_SET_dummy) continue;
            if (settings[(int)idUsts[i]] == null) continue;
            if (settings[(int)idUsts[i]].byteSize == 4)
                regSize++;
        }

        byte[] data = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, addr, regSize, null);
        if (data == null)
            return null;
        int addrReg = 0;
        for (int i = 0; i < idUsts.Length; i++)
        {
            if (idUsts[i] != IrisSoptIdUst.ISOPT_ID_SET_dummy
                && settings[(int)idUsts[i]] != null)
            {
                if (settings[(int)idUsts[i]].byteSize == 4)
                {
                    res[i] = Convert.GetDWord(data, addrReg * 2);
                    addrReg += 2;
                    continue;
                }

                res[i] = Convert.GetWord(data[addrReg * 2], data[addrReg * 2 + 1]);
                addrReg++;
                continue;
            }

            addrReg++;
        }
        
        return res;
    }

    /// <summary>
    /// Reads a run of consecutive registers from the first id's address in one request; res[i] is
    /// the value for idUst[i], so the output follows input order.
    /// </summary>
    public override int[] GetUstsCons(IrisSoptIdUst[] idUst)
    {
        int[] res = new int[idUst.Length];
        ushort addr = IrisSoptUst.GetAddrSetting(idUst[0]);
        SettingsNew[] settings = IrisSoptUst.GetSettings();
        // The register count starts at one per id and adds one for each 4-byte setting; for ids [A
        // (2 bytes), B (4 bytes), dummy] that is 3 + 1 = 4 registers.
        int regSize = idUst.Length;
        for (int i = 0; i < idUst.Length; i++)
        {
            // The dummy check comes first so a dummy id is never used as an index into the
            // settings table.
            if (idUst[i] == IrisSoptIdUst.ISOPT_ID_SET_dummy) continue;
            if (settings[(int)idUst[i]] == null) continue;
            if (settings[(int)idUst[i]].byteSize == 4)
                regSize++;
        }

        byte[] data = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, addr, regSize, null);
        if (data == null)
            return null;
        // addrReg walks the reply in registers: a 4-byte setting consumes two, and a 2-byte, dummy
        // or unknown id one. In the example A comes from register 0, B from registers 1-2, and the
        // dummy's register 3 is skipped with res left 0.
        int addrReg = 0;
        for (int i = 0; i < idUst.Length; i++)
        {
            if (idUst[i] != IrisSoptIdUst.ISOPT_ID_SET_dummy
                && settings[(int)idUst[i]] != null)
            {
                if (settings[(int)idUst[i]].byteSize == 4)
                {
                    res[i] = Convert.GetDWord(data, addrReg * 2);
                    addrReg += 2;
                    continue;
                }

                res[i] = Convert.GetWord(data[addrReg * 2], data[addrReg * 2 + 1]);
                addrReg++;
                continue;
            }

            addrReg++;
        }

        return res;
    }

    /// <param name="data">данные настроек</param>
    /// <param name="acl">Уровень доступа пользователя к настройкам</param>
    /// <param name="isAccessSettings">Доступ к справочному щитку (0)</param>
    public override bool SetSettings(int[] data, bool isAccessSettings = true, ACCESS_LEVEL acl = ACCESS_LEVEL.ACL_1_WRITE)
    {
        // Writes the flat id-indexed array that GetSettings produces back block by block; data[4]
        // and data[29] are read directly, so data needs at least 30 entries. Up to the 0x0400
        // block, the first missing reply returns false with the earlier blocks already written.
        int addr = 0;
        // When isAccessSettings is false the whole 0x0300 block is written from register 768
        // (0x0300); otherwise only its last two entries go out, at 768 + (block length - 2), and
        // the leading registers keep their device values.
        if (!isAccessSettings)
        {
            int countWr = IrisSoptUst.s_pSETTINGS_0x0300_0x030E.Length;

            ushort[] data_0300 = new ushort[countWr];
            for (int i = 0; i < data_0300.Length; i++)
            {
                // Each value comes from data at the index given by its id and keeps only its low
                // 16 bits.
                data_0300[i] = (ushort)data[(int)IrisSoptUst.s_pSETTINGS_0x0300_0x030E[i]];
            }

            if (modbusTransport.SendRequest(
                MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, 768, countWr, data_0300) == null)
                return false;
            // записали 0x0300 - 0x030D
            addr += countWr;
        }
        else
        {
            int countWr = 2;
            int startIdx = IrisSoptUst.s_pSETTINGS_0x0300_0x030E.Length - countWr;
            ushort[] data_0300 = new ushort[countWr];
            for (int i = 0; i < data_0300.Length; i++)
            {
                data_0300[i] = (ushort)data[(int)IrisSoptUst.s_pSETTINGS_0x0300_0x030E[startIdx + i]];
            }

            if (modbusTransport.SendRequest(
                MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, (ushort)(768 + startIdx),
                countWr, data_0300) == null)
                return false;
            // записали 0x0300 - 0x030D
            addr += IrisSoptUst.s_pSETTINGS_0x0300_0x030E.Length;
        }

        ushort[] pKoefStress = new ushort[]
        {
            (ushort)data[4]
        };
        // Register 772 always gets data[4] on its own, whichever branch ran above.
        if (modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, 772,
            1, pKoefStress) == null)
        {
            return false;
        }

        if (!SetSettings(IrisSoptUst.s_pSETTINGS_0x0315_, data))
        {
            return false;
        }

        if (!SetSettings(IrisSoptUst.s_pSETTINGS_0x0345_0x034D, data))
        {
            return false;
        }

        if (!SetSettings(IrisSoptUst.s_pSETTINGS_0x036B_, data))
        {
            return false;
        }

        if (!SetSettings(IrisSoptUst.s_pSETTINGS_0x0500_0x051f, data))
        {
            return false;
        }

        // data[29] is split into two words and written as a pair at the address of
        // ISOPT_ID_SET_PO_OSCmat.
        SettingsNew set = IrisSoptUst.GetSetting(IrisSoptIdUst.ISOPT_ID_SET_PO_OSCmat);
        ushort[] val = Convert.GetWords(data[29]);
        if (modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, set.AddrMb,
            2, val) == null)
        {
            return false;
        }

        addr++;

        bool res = true;
        // The 0x03B0 block is written only in the same case that wrote the full 0x0300 block.
        if (!isAccessSettings)
        {
            if (!SetSettings(IrisSoptUst.s_pSETTINGS_0x03B0_0x03BA, data))
            {
                return false;
            }
        }

        // Blocks passed to SetSettingsDwords go out as two registers per id.
        if (!SetSettingsDwords(IrisSoptUst.s_pSETTINGS_0x03D0_0x03D4, data))
        {
            return false;
        }

        if (!SetSettings(IrisSoptUst.s_pSETTINGS_0x03A0_0x03A31, data))
        {
            return false;
        }

        if (!SetSettings(IrisSoptUst.s_pSETTINGS_0x0400_, data))
        {
            return false;
        }

        if (!SetSettingsDwords(IrisSoptUst.s_pSETTINGS_PO_DO_MAT_DWORDS, data))
        {
            return false;
        }

        if (!SetSettingsDwords(IrisSoptUst.s_pSETTINGS_380_38E_PO_OSC_DI_RESET, data))
        {
            return false;
        }

        if (!SetSettings(IrisSoptUst.s_pSETTINGS_USER_VIEW_0x0540_0x0547, data))
        {
            return false;
        }

        if (!SetSettings(IrisSoptUst.s_pSETTINGS_101_0x0520_0x052B, data))
        {
            return false;
        }

        // From here a failed block only sets res to false; the remaining blocks are still sent and
        // the method reports false at the end.
        if (!SetSettingsDwords(IrisSoptUst.s_pSETTINGS_ETH104, data))
        {
            res = false;
        }
        
        // A one-element array writes ISOPT_ID_SET_BTN_DELTA alone at its own address.
        if (!SetSettings(new[] { IrisSoptIdUst.ISOPT_ID_SET_BTN_DELTA }, data))
        {
            res = false;
        }

        if (!SetSettingsDwords(IrisSoptUst.s_pSETTINGS_0x4D4_, data))
        {
            res = false;
        }

        if (!SetSettingsDwords(IrisSoptUst.s_pSETTINGS_DNAMES, data))
        {
            res = false;
        }

        return res;
    }

    /// <summary>
    /// Builds one register per id and writes them all in one request from the first id's address,
    /// so the ids must name consecutive registers; a dummy id or one at or beyond data.Length
    /// writes 0. Values keep their low 16 bits, e.g. 70000 becomes 4464. An empty array throws on
    /// idUsts[0].
    /// </summary>
    private bool SetSettings(IrisSoptIdUst[] idUsts, int[] data)
    {
        int countWr = idUsts.Length;
        ushort[] dataW = new ushort[countWr];
        for (int i = 0; i < dataW.Length; i++)
        {
            if (idUsts[i] != IrisSoptIdUst.ISOPT_ID_SET_dummy &&
                (int)idUsts[i] < data.Length)
            {
                dataW[i] = (ushort)data[(int)idUsts[i]];
            }
            else
            {
                dataW[i] = 0;
            }
        }

        var addr = IrisSoptUst.GetAddrSetting(idUsts[0]);
        if (modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, countWr, dataW
            ) == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Like the one-register SetSettings but with two registers per id from Convert.GetWords, and a
    /// dummy writes two zeros. Any exception, such as an id beyond data's length, is caught and
    /// returns false; if it arises while building, nothing is sent.
    /// </summary>
    private bool SetSettingsDwords(IrisSoptIdUst[] idUsts, int[] data)
    {
        try
        {
            int countWr = idUsts.Length * 2;
            ushort[] dataW = new ushort[countWr];
            for (int i = 0; i < idUsts.Length; i++)
            {
                if (idUsts[i] != IrisSoptIdUst.ISOPT_ID_SET_dummy)
                {
                    ushort[] x_ = Utility.Convert.GetWords(data[(int)idUsts[i]]);
                    dataW[i * 2] = x_[0];
                    dataW[i * 2 + 1] = x_[1];
                }
                else
                {
                    dataW[i * 2] = 0;
                    dataW[i * 2 + 1] = 0;
                }
            }

            var addr = IrisSoptUst.GetAddrSetting(idUsts[0]);
            if (modbusTransport.SendRequest(
                MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, countWr, dataW
            ) == null)
            {
                return false;
            }
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Only idUsts[0] sets the start address; the other ids just make up the count, so values[i]
    /// lands at that address + 2·i whatever idUsts[i] is. Mismatched lengths return false with
    /// nothing sent, and an empty array fails on idUsts[0] and returns false through the catch.
    /// </summary>
    public override bool SetMultipleSettingsDWords(int[] idUsts, int[] values)
    {
        try
        {
            if (idUsts.Length != values.Length)
                return false;
            
            int countWr = idUsts.Length * 2;
            ushort[] dataW = new ushort[countWr];
            for (int i = 0; i < idUsts.Length; i++)
            {
                ushort[] x_ = Utility.Convert.GetWords(values[i]);
                dataW[i * 2] = x_[0];
                dataW[i * 2 + 1] = x_[1];
            }

            var addr = IrisSoptUst.GetAddrSetting((IrisSoptIdUst)idUsts[0]);
            if (modbusTransport.SendRequest(
                    MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, countWr, dataW
                ) == null)
            {
                return false;
            }
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Writes exactly count registers from the first count ids, starting at the first id's address;
    /// count larger than idUsts.Length throws IndexOutOfRangeException, and there is no data.Length
    /// check here.
    /// </summary>
    private bool SetSettings1(IrisSoptIdUst[] idUsts, int[] data, int count)
    {
        int countWr = count;
        ushort[] dataW = new ushort[countWr];
        for (int i = 0; i < dataW.Length; i++)
        {
            if (idUsts[i] != IrisSoptIdUst.ISOPT_ID_SET_dummy)
            {
                dataW[i] = (ushort)data[(int)idUsts[i]];
            }
            else
            {
                dataW[i] = 0;
            }
        }

        var addr = IrisSoptUst.GetAddrSetting(idUsts[0]);
        if (modbusTransport.SendRequest(
                MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, countWr, dataW
            ) == null)
        {
            return false;
        }

        return true;
    }


    /// <summary>
    /// Reads idUsts.Length × lenWord registers from the first id's address and stores each value in
    /// res at the index of its id; false only when no reply arrives.
    /// </summary>
    private bool LoadSettings(IrisSoptIdUst[] idUsts, ref int[] res, int lenWord = 1)
    {
        int countWr = idUsts.Length;
        ushort addr = IrisSoptUst.GetAddrSetting(idUsts[0]);
        // A block starting with ISOPT_ID_SET_btname0 is always read as 32-bit values, whatever the
        // caller passed.
        if (idUsts[0] == IrisSoptIdUst.ISOPT_ID_SET_btname0)
            lenWord = 2;
        byte[] response = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, addr, countWr * lenWord, null
            );
        if (response == null)
        {
            return false;
        }

        // The loop count comes from the reply length, so a short reply fills only the leading ids
        // and leaves the rest of res unchanged; dummy ids still take a slot.
        for (int i = 0; i < (response.Length / 2 / lenWord); i++)
        {
            if (idUsts[i] != IrisSoptIdUst.ISOPT_ID_SET_dummy)
            {
                // For 16-bit settings whose Min is negative the word is cast to short so it
                // sign-extends, e.g. 0xFFFE is stored as -2 instead of 65534.
                if ((lenWord == 1) && (IrisSoptUst.GetSetting(idUsts[i]).Min < 0))
                {
                    res[(int)idUsts[i]] = lenWord == 1
                        ? (short)Utility.Convert.GetWord(response, i * 2 * lenWord)
                        : Utility.Convert.GetDWord(response, i * 2 * lenWord);
                    continue;
                }
                
                // Other 16-bit values are stored unsigned; 32-bit values are read from byte offset
                // i × 4 with Convert.GetDWord.
                res[(int)idUsts[i]] = lenWord == 1
                    ? (int)Utility.Convert.GetWord(response, i * 2 * lenWord)
                    : Utility.Convert.GetDWord(response, i * 2 * lenWord);
            }
        }

        return true;
    }

    /// <summary>
    /// Public access to LoadSettings for one block, with the same result rules.
    /// </summary>
    public bool GetSettingsArray(IrisSoptIdUst[] idUsts, ref int[] res, int lenWord = 1)
    {
        return LoadSettings(idUsts, ref res, lenWord);
    }

    /// <summary>
    /// Reads a subset of settings through the given serialPort and addrMb with SendRequestToPort
    /// instead of the instance's default link, filling a 319-slot id-indexed array; any failed step
    /// returns null.
    /// </summary>
    public override int[] GetFastSettings(ref ITransport serialPort, uint addrMb)
    {
        int[] sett = new int[319];

        // загружаем BS1
        byte[] respBS1 = modbusTransport.SendRequestToPort(ref serialPort, addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, 1344, 1, null, 500, 3);
        if (respBS1 == null)
            return null;
        sett[17] = (int)Utility.Convert.GetWord(respBS1, 0);

        int sizeBlock = IrisSoptUst.s_pSETTINGS_0x0315_.Length;
        respBS1 = modbusTransport.SendRequestToPort(ref serialPort, addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, 0x0315, sizeBlock, null, 500, 3);
        if (respBS1 == null)
            return null;
        for (int i = 0; i < (respBS1.Length / 2); i++)
        {
            // Ids from 319 upward have no slot in this array and are skipped.
            if ((int)IrisSoptUst.s_pSETTINGS_0x0315_[i] < 319)
            sett[(int)IrisSoptUst.s_pSETTINGS_0x0315_[i]] = (int)Convert.GetWord(respBS1, i * 2);
        }

        sizeBlock = IrisSoptUst.s_pSETTINGS_USER_VIEW_0x0540_0x0547.Length;
        // Register 1344 is read again as the start of the 0x0540 block; its values are stored
        // after slot 17, so an id 17 in that block would replace the value stored above.
        respBS1 = modbusTransport.SendRequestToPort(ref serialPort, addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, 1344, sizeBlock, null, 500, 3);
        if (respBS1 == null)
            return null;
        // The extra i < sizeBlock bound stops a longer reply from indexing past the block.
        for (int i = 0; i < (respBS1.Length / 2) && i < sizeBlock; i++)
        {
            if ((int)IrisSoptUst.s_pSETTINGS_USER_VIEW_0x0540_0x0547[i] < 319)
            sett[(int)IrisSoptUst.s_pSETTINGS_USER_VIEW_0x0540_0x0547[i]] = (int)Convert.GetWord(respBS1, i * 2);
        }

        // Six registers from 976 (0x03D0), the same registers SetBluetothName writes, become three
        // 32-bit values in slots 107-109; a reply under 12 bytes gives null.
        respBS1 = modbusTransport.SendRequestToPort(ref serialPort, addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, 976, 6, null, 500, 3);
        if (respBS1 == null || respBS1.Length < (3 * 4))
            return null;
        sett[107] = (int)Convert.GetDWord(respBS1, 0);
        sett[108] = (int)Convert.GetDWord(respBS1, 4);
        sett[109] = (int)Convert.GetDWord(respBS1, (2 * 4));

        return sett;
    }

    /// <summary>
    /// Converts val to a register pair with Convert.GetDWord and writes byteSize / 2 registers of
    /// it, so a 2-byte setting sends only the first element of the pair. A reply beginning 0xFF,
    /// 0xFF, 0x80 counts as failure, as does no reply.
    /// </summary>
    public override bool SetUst(int idUstt, int val)
    {
        int idUst = idUstt;
        ushort[] valdw = Utility.Convert.GetDWord(val);
        ushort addr = IrisSoptUst.GetAddrSetting((IrisSoptIdUst)idUst);
        int countB = (int)IrisSoptUst.GetSetting((int)idUstt).byteSize / 2;
        var ret = modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, countB, valdw);
        if (ret != null && ret.Length >= 3)
        {
            if (ret[0] == 0xFF && ret[1] == 0xFF && ret[2] == 0x80)
            {
                return false;
            }
        }
        return ret != null;
    }

    /// <summary>
    /// Text values are not supported here; always false and nothing is sent.
    /// </summary>
    public override bool SetUst(int idUstt, string val)
    {
        return false;
    }

    /// <summary>
    /// Register 546 as an unsigned word; -1 when the device does not answer.
    /// </summary>
    public override int GetFirmWareSlot()
    {
        ushort addr = 546;
        byte[] ret = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 1, null);
        if (ret == null)
            return -1;
        return (int)Convert.GetWord(ret, 0);
    }
    #endregion
    /// <summary>
    /// Encodes the name with Encoding.Default, whose code page depends on the runtime and system,
    /// then cuts or zero-pads it to 12 bytes, so a multi-byte character can be split at the end.
    /// </summary>
    public override bool SetBluetothName(string val)
    {
        byte[] btInfo = new byte[12];
        byte[] nameBytes = Encoding.Default.GetBytes(val);
        Array.Copy(nameBytes, btInfo, Math.Min(btInfo.Length, nameBytes.Length));

        // Each register takes two bytes in swapped order, e.g. "AB" becomes the word built from
        // 'B', 'A'; the six words go to registers 976-981.
        ushort[] val_ = new ushort[6]
        {
            Convert.GetWord(btInfo[1], btInfo[0]),
            Convert.GetWord(btInfo[3], btInfo[2]),
            Convert.GetWord(btInfo[5], btInfo[4]),
            Convert.GetWord(btInfo[7], btInfo[6]),
            Convert.GetWord(btInfo[9], btInfo[8]),
            Convert.GetWord(btInfo[11], btInfo[10])
        };
        ushort addr = 976;
        var ret = modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, val_.Length, val_);
        // Same failure rule as SetUst: a reply starting 0xFF, 0xFF, 0x80, or none at all, gives
        // false.
        if (ret != null && ret.Length >= 3)
        {
            if (ret[0] == 0xFF && ret[1] == 0xFF && ret[2] == 0x80)
            {
                return false;
            }
        }
        return ret != null;
    }

    /// <summary>
    /// Writes a fixed mask to register 298; isSpec sends it through SendRequestAddr249 with the
    /// extra 1000 and 3 arguments instead of SendRequest. The reply is ignored and the result is
    /// always true.
    /// </summary>
    public override bool SetAccessAll(bool isSpec = false)
    {
        ushort[] data = new ushort[1];
        data[0] = 0b10000000_11110111;
        if (isSpec)
            modbusTransport.SendRequestAddr249(
                MB_Functions.MB_WRITE_SINGLE_REGISTER, 298, 1,
                data, 1000, 3);
        else
            modbusTransport.SendRequest(
                MB_Functions.MB_WRITE_SINGLE_REGISTER, 298, 1, data);
        return true;
    }

    /// <summary>
    /// Tries the read of register 297 at most twice and returns only the second byte of the reply;
    /// null after two failures.
    /// </summary>
    public override byte? GetAccess()
    {
        byte[] res = null;
        for (int i = 0; i < 2 && res == null; i++)
        {
            res = modbusTransport.SendRequest(
                MB_Functions.MB_READ_HOLDING_REGISTERS, 297, 1, null);
        }

        if (res == null)
            return null;
        return res[1];
    }

    /// <summary>
    /// Register 1 takes command codes; this class writes 1, 2, 4, 5, 6, 7, 8, 9, 0xB, 0xC, 17 and
    /// 0x2015 to it from different methods. This one sends 0b10101 = 21 and ignores the reply.
    /// </summary>
    public override bool UpdatePOStm()
    {
        ushort[] data = new ushort[1];
        data[0] = 0b10101;
        modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x1, data.Length, data);
        return true;
    }

    /// <summary>
    /// Sends code 5, the same value as ReloadRequest and RestartDevice; always true.
    /// </summary>
    public override bool UpdatePOEsp()
    {
        ushort[] data = new ushort[1];
        data[0] = 0b00101;
        modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x1, data.Length, data);
        return true;
    }

    /// <summary>
    /// Identical request to UpdatePOEsp; the reply is ignored.
    /// </summary>
    public override bool ReloadRequest()
    {
        ushort[] data = new ushort[1];
        data[0] = 0b00101;
        modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x1, data.Length, data);
        return true;
    }

    /// <summary>
    /// Writes nine registers from 264 in the order GetDateTime reads them back, plus a ninth for
    /// the time zone: millisecond, second, minute, hour, day of week, day, month, year, offset.
    /// </summary>
    public override bool SynchTime(DateTime dateTime, TimeZoneInfo timeZone)
    {
        ushort addr = 264;
        ushort[] data = new ushort[9];

        int pos = 0;
        data[pos++] = (ushort)dateTime.Millisecond;
        data[pos++] = (ushort)dateTime.Second;
        data[pos++] = (ushort)dateTime.Minute;
        data[pos++] = (ushort)dateTime.Hour;
        // DayOfWeek counts Sunday as 0, so adding 1 sends Sunday as 1 and Saturday as 7.
        var dayofweek = (DayOfWeek)dateTime.DayOfWeek + 1;
        data[pos++] = (ushort)dayofweek;
        data[pos++] = (ushort)dateTime.Day;
        data[pos++] = (ushort)dateTime.Month;
        data[pos++] = (ushort)dateTime.Year;
        // BaseUtcOffset is the zone's standard offset without daylight saving, sent in minutes,
        // e.g. 180 for UTC+3; the reply is ignored.
        data[pos++] = (ushort)timeZone.BaseUtcOffset.TotalMinutes;
        modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, data.Length, data);
        return true;
    }

    /// <summary>
    /// Returns the raw reply of the same nine registers SynchTime writes, or null.
    /// </summary>
    public override byte[] ReadTime()
    {
        ushort addr = 264;
        return modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 9, null);
    }

    /// <summary>
    /// Reads two registers from 912 and picks 17 flags out of the first 22 bit positions, skipping
    /// positions 3, 4, 9, 10 and 11.
    /// </summary>
    public override bool[] GetSignalssSelfDiagnostic()
    {
        ushort addr = 912;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 2, null);
        if (resp == null)
            return null;
        bool[] res = new bool[COUNT_SIGN_DIAG];
        int cnt = 0, prdel = 0;
        while (cnt < COUNT_SIGN_DIAG)
        {
            int idxResp = prdel / 8;
            // The byte index from prdel / 8 is swapped within each pair, so positions 0-7 read
            // byte 1, 8-15 byte 0, and 16-23 byte 3.
            idxResp = idxResp % 2 == 1 ? idxResp - 1 : idxResp + 1;
            if (prdel != 3 && prdel != 4 && prdel != 9 && prdel != 10
                && prdel != 11)
            {
                // Example: position 12 maps to byte 12 / 8 = 1, swapped to 0, bit 12 % 8 = 4;
                // after three flags from 0-2 and four from 5-8 it fills res[7].
                res[cnt] = (resp[idxResp] & (1 << (prdel % 8))) > 0;
                cnt++;
            }

            prdel++;
        }

        return res;
    }

    /// <summary>
    /// One register at 304 holds the inputs as bits 0-14 of the word; bit 15 is not read.
    /// </summary>
    public override bool[] GetDI()
    {
        bool[] res = new bool[COUNT_DI];
        int addr = 304;
        var regCount = Math.Ceiling(COUNT_DI / (double)16);
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, (int)regCount, null); // на самом деле 16 бит
        if (resp == null)
        {
            return null;
        }
        int stat = (int)Convert.GetWord(resp, 0);
        for (int i = 0; i < COUNT_DI; i++)
        {
            res[i] = (stat & (1 << i)) > 0;
        }

        return res;
    }

    /// <summary>
    /// Register 305, after Convert.GetByteModbus, gives the four outputs as bits 0-3 of byte 0.
    /// </summary>
    public override bool[] GetDO()
    {
        bool[] res = new bool[COUNT_DO];
        int addr = 305;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, (int)Math.Ceiling(COUNT_DO / (double)16), null); //на самом деле 4 бита
        if (resp == null)
        {
            return null;
        }

        resp = Convert.GetByteModbus(resp);
        for (uint i = 0; i < COUNT_DO; i++)
        {
            int arrRes = (int)i / 8;
            res[i] = (resp[arrRes] & (1 << ((int)i % 8))) > 0;
        }

        return res;
    }

    /// <summary>
    /// Only val == true sends anything: 1 &lt;&lt; numDo to register 305, e.g. output 2 gives 4. A
    /// false value writes nothing here.
    /// </summary>
    public override void SetDo(int numDo, bool val)
    {
        int addr = 305;
        int stat = 0;
        if (val == true)
        {
            stat = (1 << numDo);
            ushort[] data = new ushort[1];
            data[0] = (ushort)stat;
            modbusTransport.SendRequest(
                MB_Functions.MB_WRITE_SINGLE_REGISTER, (ushort)addr, 1, data);
        }
    }

    /// <summary>
    /// Writes 1 &lt;&lt; numDo to register 306 first; for val false it then also writes the same
    /// mask to 305 through SetDo, so the 305 write always follows the 306 one.
    /// </summary>
    public override void SetDoExt(int numDo, bool val)
    {
        int addr = 306;
        var data = new[]
        {
            (ushort)((1 << numDo))
        };
        modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, (ushort)addr, data.Length, data);
        if (val == false)
        {
            SetDo(numDo, true);
        }
    }

    /// <summary>
    /// True when the second byte of register 0x200 is nonzero; the first byte is not looked at, and
    /// no reply reads as false.
    /// </summary>
    public override bool GetProcessPuskOscill()
    {
        int addr = 0x200;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, 1, null);
        if (resp == null)
        {
            return false;
        }
        return resp[1] != 0;
    }

    /// <summary>
    /// Second byte of register 0x220, or -1 when the device does not answer.
    /// </summary>
    public override int GetResUpdateEsp32()
    {
        int addr = 0x220;
        byte[] res = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, 1, null);
        if (res == null)
        {
            return -1;
        }
        return res[1];
    }

    /// <summary>
    /// Second byte of register 0x4000; 0 is returned both for no reply and for a status of 0.
    /// </summary>
    public override byte GetResUpdateStm32()
    {
        int addr = 0x4000;
        byte[] res = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, 1, null);
        if (res == null)
        {
            return 0;
        }
        return res[1];
    }

    /// <summary>
    /// Same request and decoding as GetResUpdateStm32.
    /// </summary>
    public override byte GetResUpdateGD()
    {
        int addr = 0x4000;
        byte[] res = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, 1, null);
        if (res == null)
        {
            return 0;
        }
        return res[1];
    }

    /// <summary>
    /// Only res[0]-res[5] come from bits 0-5 of register 320 after Convert.GetByteModbus; slots
    /// 6-23 are always false.
    /// </summary>
    public bool[] GetPO()
    {
        bool[] res = new bool[24];
        int addr = 320;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, 1, null); // на самом деле 6 бит
        if (resp == null)
        {
            return null;
        }

        resp = Convert.GetByteModbus(resp);
        for (int i = 0; i < 6; i++)
        {
            int arrRes = i / 8;
            res[i] = (resp[arrRes] & (1 << (i % 8))) > 0;
        }

        return res;
    }

    /// <summary>
    /// Register 330 as an unsigned word; 0 for no reply or a reply that is not exactly 2 bytes,
    /// which cannot be told from a real 0.
    /// </summary>
    public int GetCosFiBlockReason()
    {
        int addr = 330;
        int stat = 0;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, 1, null);
        if (resp != null && resp.Length == 2)
        {
            stat = (int)Utility.Convert.GetWord(resp, 0);
        }

        return stat;
    }

    /// <summary>
    /// Registers 321 and 323 are read separately and joined into one four-byte buffer; either read
    /// failing gives null. The six flags are bits 0-5 of byte 0 of the converted buffer.
    /// </summary>
    public override bool[] GetPOOsc()
    {
        bool[] res = new bool[6];
        int addr = 321;
        int addr2 = 323;

        byte[] data = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, 1, null);
        byte[] data1 = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr2, 1, null); // на самом деле по 6 бит с каждого
        if (data == null || data1 == null)
        {
            return null;
        }
        byte[] resp = data.Concat(data1).ToArray();
        if (resp == null)
        {
            return null;
        }

        resp = Convert.GetByteModbus(resp);
        for (int i = 0; i < 6; i++)
        {
            int arrRes = i / 8;
            res[i] = (resp[arrRes] & (1 << (i % 8))) > 0;
        }

        return res;
    }

    /// <summary>
    /// The register count evaluates to Math.Ceiling((6·16/16)/8) = Math.Ceiling(0.75) = 1, so one
    /// register at 896 is read; flags 0-5 are bits 0-5 of its converted byte 0.
    /// </summary>
    public override bool[] GetFlagOscPO()
    {
        bool[] res = new bool[6];
        int addr = 896;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr,
            (int)Math.Ceiling(((6.0f * 16.0f) / 16.0f) / 8.0f), null); // на самом деле 48 бит
        resp = Convert.GetByteModbus(resp);
        if (resp == null)
        {
            return null;
        }

        for (int i = 0; i < 6; i++)
        {
            int arrRes = i / 8;
            res[i] = (resp[arrRes] & (1 << (i % 8))) > 0;
        }

        return res;
    }

    /// <summary>
    /// Raw reply of the same one register at 896, which SetOscPoFlags uses as the current mask.
    /// </summary>
    public override byte[] GetMaskFlagOscPO()
    {
        int addr = 896;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr,
            (int)Math.Ceiling(((6.0f * 16.0f) / 16.0f) / 8.0f), null); // на самом деле 48 бит

        if (resp == null)
        {
            return null;
        }
        return resp;
    }

    /// <summary>
    /// Same layout as GetFlagOscPO, reading register 900.
    /// </summary>
    public override bool[] GetFlagPO()
    {
        bool[] res = new bool[6];
        int addr = 900;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr,
            (int)Math.Ceiling(((6.0f * 16.0f) / 16.0f) / 8.0f), null); // на самом деле 48 бит
        resp = Convert.GetByteModbus(resp);
        if (resp == null)
        {
            return null;
        }

        for (int i = 0; i < 6; i++)
        {
            int arrRes = i / 8;
            res[i] = (resp[arrRes] & (1 << (i % 8))) > 0;
        }

        return res;
    }

    /// <summary>
    /// Raw reply of register 900; SetPoFlags reads its current mask through this.
    /// </summary>
    public override byte[] GetMaskFlagPO()
    {
        int addr = 900;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr,
            (int)Math.Ceiling(((6.0f * 16.0f) / 16.0f) / 8.0f), null); // на самом деле 48 бит

        if (resp == null)
        {
            return null;
        }
        return resp;
    }

    /// <summary>
    /// For numDo 0-15, code is 0 so one register is sent: 1 &lt;&lt; numDo when val is true, e.g.
    /// numDo 5 gives 0x20, and 0 when val is false.
    /// </summary>
    public override void SetPoFlag(int numDo, bool val)
    {
        int addr = 900;
        double code = Math.Floor((double)(numDo / 16));
        ushort[] res = new ushort[(int)(code == 0 ? 1 : code)];
        if (val == true)
        {
            res[numDo / 16] = (ushort)(1 << (numDo % 16));
        }

        modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_SINGLE_REGISTER, (ushort)addr, res.Length, res);
    }
    /// <summary>
    /// Read-modify-write of register 900: reads the current mask, sets or clears bit j only where
    /// maskEdit[j] is true, and writes the word back. Both arrays need at least six entries; if the
    /// read fails nothing is written.
    /// </summary>
    public override void SetPoFlags(bool[] maskEdit, bool[] maskVal)
    {
        int addr = 900;
        byte[] mask = GetMaskFlagPO();
        if (mask == null)
            return;
        // Only the first word of the reply is used.
        int maskRegs = Utility.Convert.GetWord(mask, 0);
        for (int j = 0; j < 6; j++)
        {
            if (maskEdit[j])
            {
                if (!maskVal[j])
                {
                    // Example: mask 0b000101 with bit 0 edited to false and bit 1 to true becomes
                    // 0b000110.
                    maskRegs &= ~(1 << j);
                }
                else
                {
                    maskRegs |= (1 << j);
                }
            }    
        }
        
        ushort[] data = { (ushort)maskRegs };
        modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, (ushort)addr, data.Length, data);
    }

    /// <summary>
    /// Same as SetPoFlag but for register 896.
    /// </summary>
    public override void SetOscPoFlag(int numDo, bool val)
    {
        int addr = 896;
        double code = Math.Floor((double)(numDo / 16));
        ushort[] res = new ushort[(int)(code == 0 ? 1 : code)];
        if (val == true)
        {
            res[numDo / 16] = (ushort)(1 << (numDo % 16));
        }

        modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_SINGLE_REGISTER, (ushort)addr, res.Length, res);
    }

    /// <summary>
    /// Same read-modify-write as SetPoFlags, on register 896 through GetMaskFlagOscPO.
    /// </summary>
    public override void SetOscPoFlags(bool[] maskEdit, bool[] maskVal)
    {
        int addr = 896;
        byte[] mask = GetMaskFlagOscPO();
        if (mask == null)
            return;
        int maskRegs = Utility.Convert.GetWord(mask, 0);
        for (int j = 0; j < 6; j++)
        {
            if (maskEdit[j])
            {
                if (!maskVal[j])
                {
                    maskRegs &= ~(1 << j);
                }
                else
                {
                    maskRegs |= (1 << j);
                }
            }    
        }
        
        ushort[] data = { (ushort)maskRegs };
        modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, (ushort)addr, data.Length, data);
    }

    /// <summary>
    /// Each record is 16 bytes, 8 registers, so record numMaxim starts at ADDR_MAXIM + 8·numMaxim,
    /// e.g. record 3 at 384; the float arithmetic gives whole numbers here before the int cast.
    /// </summary>
    public override Maximetr GetMaximetr(int numMaxim)
    {
        int addr = (int)(ADDR_MAXIM + (((numMaxim * 16.0f) / 2.0f)));
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, 8, null);
        if (resp == null)
        {
            return null;
        }

        return new Maximetr(resp, 0);
    }

    /// <summary>
    /// One request for all 14 records: 14 × 16 / 2 = 112 registers; the loop builds a Maximetr at
    /// every 16th byte.
    /// </summary>
    public override List<Maximetr> GetMaximetrs()
    {
        List<Maximetr> maximetrs = new List<Maximetr>();
        int addr = ADDR_MAXIM;
        int count = (14 * 16) / 2;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, count, null);
        if (resp == null)
        {
            return null;
        }

        for (int i = 0; i < (((14 * 16))); i += 16)
        {
            Maximetr max = new Maximetr(resp, i);
            maximetrs.Add(max);
        }

        return maximetrs;
    }

    /// <summary>
    /// Channel numAos uses two registers at 512 + 2·numAos (numAos·4/2 in integer math); 0 on no
    /// reply, which cannot be told from a real 0.0.
    /// </summary>
    public override float GetAOSAdc(int numAos)
    {
        int addr = 512 + numAos * 4 / 2;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, 2, null);
        if (resp == null)
        {
            return 0;
        }

        // Swapping the two bytes of each register puts each word in little-endian order before
        // BitConverter.ToSingle, which uses the machine's byte order; on a little-endian machine
        // registers 0x0000, 0x3F80 become bytes 00 00 80 3F and decode to 1.0f, so the first
        // register is the low half.
        for (int i = 0; i < 2; i++)
        {
            int adrTemp = i * 2;
            byte tmp = resp[adrTemp];
            resp[adrTemp] = resp[adrTemp + 1];
            resp[adrTemp + 1] = tmp;
        }

        return BitConverter.ToSingle(resp, 0);
    }

    /// <summary>
    /// One request per channel, six in all; a failed channel reads as 0.
    /// </summary>
    public override float[] GetAOSAdc()
    {
        float[] resp = new float[COUNT_ADC];
        for (int i = 0; i < COUNT_ADC; i++)
        {
            resp[i] = GetAOSAdc(i);
        }

        return resp;
    }

    /// <summary>
    /// Reads one float from baseAddr + 2·numAos with Convert.GetFloat; 0 on no reply.
    /// </summary>
    public override float GetAOSSecondary(int numAos, int baseAddr)
    {
        int addr = baseAddr + numAos * 4 / 2;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, 2, null);
        if (resp == null)
        {
            return 0;
        }
        return Convert.GetFloat(resp, 0);
    }

    /// <summary>
    /// One 28-register read from 1792 holding 14 consecutive floats; null on no reply.
    /// </summary>
    public override float[] GetAOSSecondary()
    {
        int addr = 1792;
        float[] res = new float[14];
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, 4 * 7, null);
        if (resp == null)
        {
            return null;
        }

        for (int i = 0; i < 14; i++)
        {
            res[i] = Convert.GetFloat(resp, i * 4);
        }

        return res;
    }

    /// <summary>
    /// Same as GetAOSSecondary(int, int), used for the primary area.
    /// </summary>
    public override float GetAOSPrimary(int numAos, int baseAddr)
    {
        int addr = baseAddr + numAos * 4 / 2;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, 2, null);
        if (resp == null)
        {
            return 0;
        }
        return Convert.GetFloat(resp, 0);
    }

    /// <summary>
    /// Same 14-float read as GetAOSSecondary(), from 1664.
    /// </summary>
    public override float[] GetAOSPrimary()
    {
        int addr = 1664;
        float[] res = new float[14];
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, 4 * 7, null);
        if (resp == null)
        {
            return null;
        }

        for (int i = 0; i < 14; i++)
        {
            res[i] = Convert.GetFloat(resp, i * 4);
        }

        return res;
    }

    /// <summary>
    /// Функция получения типа рукзака устройства
    /// </summary>
    /// <returns>Тип рукзака</returns>
    public override int GetTypeRukzak()
    {
        // Register 1334 as an unsigned word; 0 for no or empty reply.
        ushort addr = 1334;
        byte[] ret = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 1, null);
        if (ret == null || ret.Length == 0)
            return 0;
        return (int)Convert.GetWord(ret, 0);
    }

    /// <summary>
    /// Register 594; on failure rukzType is left as the caller passed it and false is returned.
    /// </summary>
    public override bool GetTypeRukzakAuto(ref int rukzType) 
    {
        ushort addr = 594;
        byte[] ret = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 1, null);
        if (ret == null || ret.Length == 0)
           return false;
        rukzType = (int)Convert.GetWord(ret, 0);
        return true;
     }
    /// <summary>
    /// Four floats from 1664 + 70 = 1734, float indexes 35-38 of the primary area, beyond the 14
    /// that GetAOSPrimary() returns; each is its own request and a failed one reads 0.
    /// </summary>
    public override float[] GetAOSPowerPrimary()
    {
        int addrBase = 1664 + 35 * 2;
        float[] res = new float[4];
        for (int i = 0; i < 4; i++)
        {
            res[i] = GetAOSPrimary(i, addrBase);
        }

        return res;
    }

    /// <summary>
    /// Float index 6 of the primary area, register 1664 + 12 = 1676, the same value as element 6 of
    /// GetAOSPrimary().
    /// </summary>
    public override float GetAOSFreqPrimary()
    {
        int addrBase = 1664 + 6 * 2;
        return GetAOSPrimary(0, addrBase);
    }

    /// <summary>
    /// Eleven bits from Math.Ceiling(11/16) = 1 register at 308, taken straight from the reply
    /// bytes: bit i is bit i % 8 of byte i / 8, e.g. i 9 is bit 1 of byte 1.
    /// </summary>
    public override bool[] GetBOS()
    {
        bool[] res = new bool[COUNT_BOS];
        int addr = 308;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, (int)Math.Ceiling(COUNT_BOS / (double)16), null);
        if (resp == null)
            return null;
        for (uint i = 0; i < COUNT_BOS; i++)
        {
            int arrRes = (int)i / 8;
            res[i] = (resp[arrRes] & (1 << ((int)i % 8))) > 0;
        }

        return res;
    }

    /// <summary>
    /// Six bits from register 309, all from byte 0 of the raw reply.
    /// </summary>
    public override bool[] GetDiods()
    {
        bool[] res = new bool[COUNT_DIODS];
        int addr = 309;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, (int)Math.Ceiling(COUNT_DIODS / (double)16), null);
        if (resp == null)
            return null;
        for (uint i = 0; i < COUNT_DIODS; i++)
        {
            int arrRes = (int)i / 8;
            res[i] = (resp[arrRes] & (1 << ((int)i % 8))) > 0;
        }

        return res;
    }

    /// <summary>
    /// Twenty-four bits need Math.Ceiling(24/16) = 2 registers from 311; bits 0-23 come from bytes
    /// 0-2 of the raw reply.
    /// </summary>
    public override bool[] GetBIS()
    {
        bool[] res = new bool[COUNT_BIS];
        int addr = 311;
        byte[] resp = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, (int)Math.Ceiling(COUNT_BIS / (double)16), null);
        if (resp == null)
            return null;
        for (uint i = 0; i < COUNT_BIS; i++)
        {
            int arrRes = (int)i / 8;
            res[i] = (resp[arrRes] & (1 << ((int)i % 8))) > 0;
        }

        return res;
    }

    /// <summary>
    /// One request per channel; a failed channel leaves null in its slot, since GetAdcChanelData's
    /// result replaces the placeholder.
    /// </summary>
    public override AdcChanelsData[] GetAdcChanelsData()
    {
        AdcChanelsData[] res = new AdcChanelsData[COUNT_ADC];
        for (int i = 0; i < COUNT_ADC; i++)
        {
            res[i] = new AdcChanelsData();
            res[i] = GetAdcChanelData(i);
        }

        return res;
    }

    /// <summary>
    /// Reads LengthOneData registers of channel numAos, e.g. channel 2 from 4544, but decodes only
    /// the first five floats: byte 0 constVal, 4 and 8 the first harmonic's value and angle, 12
    /// minimum, 16 maximum.
    /// </summary>
    public override AdcChanelsData GetAdcChanelData(int numAos)
    {
        AdcChanelsData adcChanelData = new AdcChanelsData();
        int addr = StartAddrAosData + numAos * LengthOneData;
        byte[] response = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, LengthOneData, null);
        if (response == null)
            return null;
        adcChanelData.constVal = Convert.GetFloat(response, 0);
        Garmonica garmonica = new Garmonica();
        garmonica.curVal = Convert.GetFloat(response, 4);
        garmonica.ugol = Convert.GetFloat(response, 8);
        adcChanelData.garmonicas[0] = garmonica;
        adcChanelData.AdcMinVal = Convert.GetFloat(response, 12);
        adcChanelData.AdcMaxVal = Convert.GetFloat(response, 16);
        return adcChanelData;
    }

    /// <summary>
    /// Raw reply of register 4096, or null.
    /// </summary>
    public override byte[] get4toto()
    {
        ushort addr = 4096;
        return modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 1, null);
    }

    /// <summary>
    /// Reads the float in register 0 of the channel's calibration block, the slot
    /// GetAdcChanelSetting reports as OffsetAdc; 0 on no reply.
    /// </summary>
    public override float GetKoef(int numAos)
    {
        ushort addr = (ushort)(StartAddrAosSettings + (numAos * LengthOneSetting));
        byte[] rets = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, addr, 2, null);

        float res = 0;
        if (rets != null)
        {
            res = (float)(Convert.GetFloat(rets, 0));
        }

        return res;
    }

    /// <summary>
    /// Reads byteSize / 2 registers at the setting's address. The boxed type depends on the case:
    /// int -1 for no reply, Convert.GetDWord's result for 4 bytes, a ushort word for 2 bytes, and
    /// uint 0 for any other size.
    /// </summary>
    public override object GetUstObj(int idUst)
    {
        uint ust = 0;
        var set = IrisSoptUst.GetSetting(idUst);
        byte[] ret = modbusTransport.SendRequest(
                MB_Functions.MB_READ_HOLDING_REGISTERS, set.AddrMb, (int)set.byteSize / 2, null);
        if (ret == null)
            return -1;
        if (set.byteSize == 4)
            return Convert.GetDWord(ret, 0);
        if (set.byteSize == 2)
            return Convert.GetWord(ret, 0);
        return ust;
    }

    /// <summary>
    /// Same read as GetUstObj(int) but returns int; 2-byte values stay unsigned and -1 means no
    /// reply.
    /// </summary>
    public override int GetUst(int idUst)
    {
        int ust = 0;
        var set = IrisSoptUst.GetSetting(idUst);
        byte[] ret = modbusTransport.SendRequest(
                MB_Functions.MB_READ_HOLDING_REGISTERS, set.AddrMb, (int)set.byteSize / 2, null);
        if (ret == null)
            return -1;
        if (set.byteSize == 4)
            ust = (int)Convert.GetDWord(ret, 0);
        else if (set.byteSize == 2)
            ust = (int)Convert.GetWord(ret, 0);
        return ust;
    }

    /// <summary>
    /// Reads one register through the given serialPort and addrMb, whatever the setting's size;
    /// returns a boxed int, -1 on no reply.
    /// </summary>
    public object GetUstObj(ref ITransport serialPort, uint addrMb, int idUst)
    {
        var set = IrisSoptUst.GetSetting(idUst);
        byte[] ret = modbusTransport.SendRequestToPort(
            ref serialPort, addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, set.AddrMb, 1, null, 500, 3);
        if (ret == null)
            return -1;
        return (int)Convert.GetWord(ret, 0);
    }

    /// <summary>
    /// Writes the float as two registers to register 0 of the channel's calibration block, the one
    /// GetKoef reads; true means a reply arrived.
    /// </summary>
    public override bool SetKoef(int numAos, float val)
    {
        ushort addr = (ushort)(StartAddrAosSettings + (numAos * LengthOneSetting));
        ushort[] valArr = Utility.Convert.GetDWord(val);
        var ret = modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, valArr.Length, valArr);
        return ret != null;
    }

    /// <summary>
    /// numAos is replaced by 5, so every call writes channel 5's block at 5344 + 1280 + 124 = 6748.
    /// </summary>
    public override bool SetKoefT(int numAos, float val)
    {
        numAos = 5;
        // The offset is 4 + 120 registers inside the channel block (after the 3 tables of 20
        // floats that GetAdcChanelSetting reads), and the transform coefficient is 2 registers
        // after it.
        ushort addr = (ushort)(StartAddrAosSettings + numAos * LengthOneSetting + 4 + 120);
        ushort[] valArr = Utility.Convert.GetDWord(val);
        var ret = modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, valArr.Length, valArr);
        return ret != null;
    }

    /// <summary>
    /// Also fixed to channel 5: register 5344 + 1280 + 126 = 6750, the KuT slot that
    /// GetAdcChanelSetting reads at byte 252.
    /// </summary>
    public override bool SetKoefTransformT(int numAos, float val)
    {
        numAos = 5;
        ushort addr = (ushort)(StartAddrAosSettings + numAos * LengthOneSetting + 4 + 120 + 2);
        ushort[] valArr = Utility.Convert.GetDWord(val);
        var ret = modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, valArr.Length, valArr);
        return ret != null;
    }

    /// <summary>
    /// Reads the float at register 2 of the channel's calibration block, the slot decoded as Ku1; 0
    /// on no reply.
    /// </summary>
    public override float GetKoefGarmonic(int numAos)
    {
        int addr = (StartAddrAosSettings + numAos * LengthOneSetting) + 2;
        byte[] rets = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, 2, null);

        float res = 0;
        if (rets != null)
        {
            res = (float)(Convert.GetFloat(rets, 0));
        }

        return res;
    }

    /// <summary>
    /// With numGarmonic 0 this writes that same Ku1 slot; each step of numGarmonic moves two
    /// registers.
    /// </summary>
    public override bool SetKoefGarmonic(int numAos, float val, int numGarmonic = 0)
    {
        ushort addr = (ushort)(StartAddrAosSettings + (numAos * LengthOneSetting) + 2 + (numGarmonic * 2));
        ushort[] valArr = Utility.Convert.GetDWord(val);
        var ret = modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, valArr.Length, valArr);
        return ret != null;
    }

    /// <summary>
    /// LeftGran[numRange] of the channel, register 4 + 2·numRange in its block; numRange 0-19 stays
    /// inside the 20-entry table.
    /// </summary>
    public override bool SetLeftGranRange(int numAos, int numRange, float val)
    {
        ushort addr = (ushort)(StartAddrAosSettings + (numAos * LengthOneSetting) + 4 + (numRange * 2));
        ushort[] valArr = Utility.Convert.GetDWord(val);
        var ret = modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, valArr.Length, valArr);
        return ret != null;
    }

    /// <summary>
    /// LeftGran[numRange] of the cos table at 7936 + 2·numRange, for numRange 0-29.
    /// </summary>
    public override bool SetLeftGranRangeCos(int numRange, float val)
    {
        ushort addr = (ushort)(StartAddrSettingsCos + (numRange * 2));
        ushort[] valArr = Utility.Convert.GetDWord(val);
        var ret = modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, valArr.Length, valArr);
        return ret != null;
    }

    /// <summary>
    /// KoefK[numRange], register 44 + 2·numRange of the channel block.
    /// </summary>
    public override bool SetKoefKRange(int numAos, int numRange, float val)
    {
        ushort addr = (ushort)(StartAddrAosSettings + (numAos * LengthOneSetting) + 4 + 40 + (numRange * 2));
        ushort[] valArr = Utility.Convert.GetDWord(val);
        var ret = modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, valArr.Length, valArr);
        return ret != null;
    }

    /// <summary>
    /// KoefB[numRange], register 84 + 2·numRange, right after the two 20-float tables.
    /// </summary>
    public override bool SetKoefBRange(int numAos, int numRange, float val)
    {
        ushort addr = (ushort)(StartAddrAosSettings + (numAos * LengthOneSetting) + 4 + 40 + 40 + (numRange * 2));
        ushort[] valArr = Utility.Convert.GetDWord(val);
        var ret = modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, valArr.Length, valArr);
        return ret != null;
    }

    /// <summary>
    /// KoefB[numRange] of the cos table, 60 registers after its LeftGran table.
    /// </summary>
    public override bool SetKoefBRangeCos(int numRange, float val)
    {
        ushort addr = (ushort)(StartAddrSettingsCos + 60 + (numRange * 2));
        ushort[] valArr = Utility.Convert.GetDWord(val);
        var ret = modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, valArr.Length, valArr);
        return ret != null;
    }

    /// <summary>
    /// One call per channel, two requests each; a failed channel leaves null in its slot.
    /// </summary>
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
    /// The 120-register table is read in two 60-register requests from 7936 and 7996 and joined;
    /// either failing gives null.
    /// </summary>
    public override AdcChanelsSettings GetAdcChanelsSettingsCos()
    {
        AdcChanelsSettings adcChanelData = new AdcChanelsSettings(30);
        int addr = StartAddrSettingsCos;
        byte[] resp0 = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, 60, null);
        byte[] resp1 = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)(addr + 60), 60, null);
        if (resp0 == null || resp1 == null)
        {
            return null;
        }

        byte[] resp = new byte[resp0.Length + resp1.Length];
        for (int i = 0; i < resp0.Length; i++)
        {
            resp[i] = resp0[i];
        }

        for (int i = 0; i < resp1.Length; i++)
        {
            resp[resp0.Length + i] = resp1[i];
        }

        // With cnt ranges, LeftGran i is at byte 4·i and KoefB i at byte 4·cnt + 4·i; for cnt 30
        // that is 120 + 4·i, matching the 60-register offset in SetKoefBRangeCos.
        int cnt = adcChanelData.Ranges.Length;
        int beginKoefB = 0;
        for (int i = 0; i < cnt; i++)
        {
            adcChanelData.Ranges[i].LeftGran = Convert.GetFloat(resp, beginKoefB + i * 4);
            adcChanelData.Ranges[i].KoefB = Convert.GetFloat(resp, beginKoefB + i * 4 + cnt * 4);
        }

        return adcChanelData;
    }

    /// <summary>
    /// Reads the first 128 registers (256 bytes) of the channel's 256-register block in two
    /// 64-register requests and decodes them by byte offset; null if either fails.
    /// </summary>
    public override AdcChanelsSettings GetAdcChanelSetting(int numAos)
    {
        AdcChanelsSettings adcChanelData = new AdcChanelsSettings(20);
        int addr = StartAddrAosSettings + numAos * LengthOneSetting;
        byte[] resp0 = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, 64, null);
        byte[] resp1 = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)(addr + 64), 64, null);
        if (resp0 == null || resp1 == null)
        {
            return null;
        }

        byte[] resp = new byte[resp0.Length + resp1.Length];
        for (int i = 0; i < resp0.Length; i++)
        {
            resp[i] = resp0[i];
        }

        for (int i = 0; i < resp1.Length; i++)
        {
            resp[resp0.Length + i] = resp1[i];
        }

        adcChanelData.OffsetAdc = Convert.GetFloat(resp, 0);
        adcChanelData.Ku1 = Convert.GetFloat(resp, 4);

        // Byte offsets: OffsetAdc 0, Ku1 4, LeftGran 8 + 4·i, KoefK 88 + 4·i, KoefB 168 + 4·i for
        // i 0-19.
        int beginE1 = 8;
        int cnt = adcChanelData.Ranges.Length;
        for (int i = 0; i < cnt; i++)
        {
            adcChanelData.Ranges[i].LeftGran = Convert.GetFloat(resp, beginE1 + i * 4);
            adcChanelData.Ranges[i].KoefK = Convert.GetFloat(resp, beginE1 + i * 4 + cnt * 4);
            adcChanelData.Ranges[i].KoefB = Convert.GetFloat(resp, beginE1 + i * 4 + cnt * 4 * 2);
        }

        // After the three tables beginE1 is 8 + 240 = 248, giving OffsetAdcT at bytes 248-251 and
        // KuT at 252-255, registers 124 and 126 of the block, the slots SetKoefT and
        // SetKoefTransformT write.
        beginE1 += cnt * 4 * 3;
        adcChanelData.OffsetAdcT = Convert.GetFloat(resp, beginE1);
        beginE1 += 4;
        adcChanelData.KuT = Convert.GetFloat(resp, beginE1);
        return adcChanelData;
    }

    /// <summary>
    /// Harmonic 0 is the float at the start of the channel's data block; harmonic n ≥ 1 is at +2 +
    /// 4·(n-1), so harmonic 1 is the value GetAdcChanelData puts in garmonicas[0]. Example: channel
    /// 0, harmonic 3 reads 4352 + 2 + 8 = 4362. 0 on no reply.
    /// </summary>
    public override float GetAdcChanelNumGarmonic(int numAos, int numGarmonic)
    {
        float curVal = 0;
        int addr = StartAddrAosData + numAos * LengthOneData;
        byte[] response;
        if (numGarmonic == 0)
        {
            response = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)(addr), 2, null);
        }
        else
        {
            addr = addr + 2 + ((numGarmonic - 1) * 4);
            response = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)(addr), 2, null);
        }
        if (response != null)
        {
            curVal = Convert.GetFloat(response, 0);
        }

        return curVal;
    }

    /// <summary>
    /// Command 7 to register 1 through SendRequest2 with arguments 1500 and 2; the reply is ignored
    /// and true is returned.
    /// </summary>
    public override bool SaveTableCalibr()
    {
        ushort[] data = new ushort[1];
        data[0] = 0x0007;
        modbusTransport.SendRequest2(
            MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x0001, data.Length, data, 1500, 2);
        return true;
    }
    /// <summary>
    /// Same as SaveTableCalibr with command 8.
    /// </summary>
    public override bool RecoveryFactoryTableCalibr()
    {
        ushort[] data = new ushort[1];
        data[0] = 0x0008;
        modbusTransport.SendRequest2(
            MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x0001, data.Length, data, 1500, 2);
        return true;
    }

    /// <summary>
    /// Function 65 read subfunction with a one-byte payload selecting the port, 0x00 here and 0x01
    /// in GetSettingsUsb; returns the raw reply or null.
    /// </summary>
    public override byte[] GetSettingsRs485() //возвращает настройки RS485
    {
        ushort idCmd = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_READ_RS485_PARAMETERS;
        byte[] content = new byte[1];
        content[0] = 0x00;
        return modbusTransport.SendRequest_fun65(
            MB_Functions.MB_USER_FUNCTION_65, idCmd, 1, content, 1000, 2);
    }
    public override byte[] GetSettingsUsb() //возвращает настройки USB
    {
        ushort idCmd = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_READ_RS485_PARAMETERS;
        byte[] content = new byte[1];
        content[0] = 0x01;
        return modbusTransport.SendRequest_fun65(
            MB_Functions.MB_USER_FUNCTION_65, idCmd, 1, content, 1000, 2);
    }
    /// <summary>
    /// The settings bytes are sent as they are, with their length as the content size.
    /// </summary>
    public override byte[] SetSettingsRs485Usb(byte[] settings) //устанавливает настройки RS485 и USB
    {
        ushort idCmd = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_WRITE_RS485_PARAMETERS;
        return modbusTransport.SendRequest_fun65(
            MB_Functions.MB_USER_FUNCTION_65, idCmd, settings.Length, settings, 1000, 2);
    }

    /// <summary>
    /// True when register 0x100 answers at all; the value is not checked.
    /// </summary>
    public override bool checkIsFirmware()
    {
        var add_ = 0x100;

        return modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)add_, 1, null) != null;
    }

    /// <summary>
    /// listParam is forwarded as the payload and the raw reply returned.
    /// </summary>
    public override byte[] GetDevInfo(byte[] listParam)
    {
        ushort idCmd = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_GET_DEVICE_INFO;
        return modbusTransport.SendRequest_fun65(
            MB_Functions.MB_USER_FUNCTION_65, idCmd, listParam.Length, listParam, 1000, 2);
    }

    /// <summary>
    /// Sends the subfunction with no payload and ignores the reply; always true.
    /// </summary>
    public override bool RebootToBootloader()
    {
        ushort idCmd = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_UPDATE_FIRMWARE;
        modbusTransport.SendRequest_fun65(
            MB_Functions.MB_USER_FUNCTION_65, idCmd, 0, null, 1000, 2);
        return true;
    }

    /// <summary>
    /// Copies the value into three 2-bit fields at bits 0, 2 and 4 of register 0x122, e.g. Sost 1
    /// gives 0b010101 = 21 and Sost 2 gives 42; values above 3 spill into the next field.
    /// </summary>
    public override bool SetSostDiods(int Sost)
    {
        ushort addr = 0x122;
        ushort[] val = new ushort[1];
        val[0] = (ushort)(Sost | (Sost << 2) | (Sost << 4));
        return modbusTransport.SendRequest(
                   MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, 1, val
               ) != null;
    }

    /// <summary>
    /// Sets only the field at bit numSign·2, the others written as 0, e.g. Sost 3 with numSign 2
    /// gives 0b110000 = 48.
    /// </summary>
    public override bool SetSostDiod(int Sost, int numSign)
    {
        ushort addr = 0x122;
        ushort[] val = new ushort[1];
        val[0] = (ushort)(Sost << (numSign * 2));
        return modbusTransport.SendRequest(
                   MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, 1, val
               ) != null;
    }

    /// <summary>
    /// ORs Sost shifted by 0-6 into register 0x120, so Sost 1 sets bits 0-6 (127) and Sost 0 writes
    /// 0.
    /// </summary>
    public override bool SetSostBlinkers(int Sost)
    {
        ushort addr = 0x120;
        ushort[] val = new ushort[1];
        for (int i = 0; i < COUNT_BLINKERS; i++)
        {
            val[0] |= (ushort)(Sost << i);
        }

        return modbusTransport.SendRequest(
                   MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, 1, val
               ) != null;
    }

    /// <summary>
    /// Only bit numBlinker is set when Sost is 1; all other blinkers are written as 0.
    /// </summary>
    public override bool SetSostBlinkers(int numBlinker, int Sost)
    {
        ushort addr = 0x120;
        ushort[] val = new ushort[1];
        val[0] |= (ushort)(Sost << numBlinker);
        return modbusTransport.SendRequest(
                   MB_Functions.MB_WRITE_SINGLE_REGISTER, addr, 1, val
               ) != null;
    }

    /// <summary>
    /// Opens the file and parses the reply into FileInfomations; null when the open gets no reply.
    /// </summary>
    public override FileInfomations OpenFileInf(byte typeOpen, string pathFile)
    {
        byte[] respFile = OpenFile(typeOpen, pathFile);
        if (respFile == null)
            return null;
        return new FileInfomations(respFile);
    }

    /// <summary>
    /// Command 1 to register 1; true when a reply arrives.
    /// </summary>
    public override bool PuskOscill()
    {
        var data = new[]
        {
            (ushort)0x1
        };
        return modbusTransport.SendRequest(
                   MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x1, data.Length, data
               ) != null;
    }

    /// <summary>
    /// Command 2 to register 1; true when a reply arrives.
    /// </summary>
    public override bool OnBle()
    {
        var data = new ushort[1];
        data[0] = 0x0002;
        return modbusTransport.SendRequest(
                   MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x1, data.Length, data
               ) != null;
    }

    /// <summary>
    /// Command 4 to register 1.
    /// </summary>
    public override bool ResetMaxim()
    {
        ushort[] data = new ushort[1];
        data[0] = 4;
        return modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_SINGLE_REGISTER, 1, data.Length, data
        ) != null;
    }

    /// <summary>
    /// Command 17 to register 1.
    /// </summary>
    public override bool ResetTechRegistration()
    {
        ushort[] data = new ushort[1];
        data[0] = 17;
        return modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_SINGLE_REGISTER, 1, data.Length, data
        ) != null;
    }
    /// <summary>
    /// Command 5 to register 1, the same value UpdatePOEsp sends.
    /// </summary>
    public override bool RestartDevice()
    {
        var data = new[]
        {
            (ushort)5
        };
        return modbusTransport.SendRequest(
                   MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x1, data.Length, data
               ) != null;
    }

    /// <summary>
    /// Command 6 through SendRequest2 with 10000 and 1 instead of the 1500 and 2 used for the
    /// calibration commands; reply ignored, always true.
    /// </summary>
    public override bool DeleteAllOscill()
    {
        var data = new ushort[]
        {
            6
        };
        modbusTransport.SendRequest2(
            MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x1, data.Length, data, 10000, 1
        );
        return true;
    }

    /// <summary>
    /// Command 9; reply ignored, always true.
    /// </summary>
    public override bool RecoveryDefaultUst()
    {
        var data = new[]
        {
            (ushort)9
        };
        modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x1, data.Length, data
        );
        return true;
    }

    /// <summary>
    /// Subfunction with no payload; the first word of the reply is the count, null when there is
    /// none.
    /// </summary>
    public override ushort? ReadCountOscill()
    {
        int code = (int)mbuf65_SubfunctionCode.MBUF65_SC_GET_NUMBER_OF_OSCILLOGRAMS;
        byte[] resp = modbusTransport.SendRequest_fun65(
            MB_Functions.MB_USER_FUNCTION_65, (ushort)code, 0, null, 1000, 2);
        if (resp == null)
            return null;
        return (ushort)Utility.Convert.GetWord(resp, 0);
    }

    /// <summary>
    /// Fetches oscillogram descriptors in pages of up to five, each record 21 bytes, parsed by
    /// OscillInfomations with DiNameList. Example: count 12 from index 100 asks for 5 at 100, 5 at
    /// 105 and 2 at 110.
    /// </summary>
    public override List<OscillInfomations> GetOscillsList(ushort count, ushort idxBaseOscil,
        bool isNewVer = false, List<string> DiNameList = null)
    {
        List<OscillInfomations> oscillInfomations = new List<OscillInfomations>();
        try
        {
            int code = (int)mbuf65_SubfunctionCode.MBUF65_SC_GET_OSCILLOGRAM_INFO;
            ushort cnt = 0;
            while (count > cnt)
            {
                // cnt advances per record parsed, so the next page starts right after the last
                // record actually received.
                var cntIdx = (ushort)(idxBaseOscil + cnt);
                // Fewer than 5 remaining records are asked for as they are; the loop ends on the
                // count of records received.
                var oscCount = ((count - cnt) / 5) == 0 ? (ushort)(count - cnt) : (ushort)5;

                // Index and page size are turned into byte pairs with Convert.GetByte; the payload
                // is the index bytes then the count bytes.
                var idxOsc = Utility.Convert.GetByte(cntIdx);
                var cntOsc = Utility.Convert.GetByte(oscCount);
                var data = new byte[4];

                data[0] = idxOsc[0];
                data[1] = idxOsc[1];
                data[2] = cntOsc[0];
                data[3] = cntOsc[1];

                byte[] resp = modbusTransport.SendRequest_fun65(
                    MB_Functions.MB_USER_FUNCTION_65, (ushort)code, data.Length, data, 1000, 2);
                // A 300 ms pause follows every page request.
                Thread.Sleep(300);
                // A missing reply, one shorter than a record, or any parse exception discards the
                // records collected so far and returns null.
                if (resp == null || (resp.Length < 21))
                {
                    return null;
                }

                try
                {
                    for (int j = 0; j < (resp.Length / 21); j++)
                    {
                        cnt++;
                        oscillInfomations.Add(new OscillInfomations(
                            resp, (int)(j * 21), TypeDeviceIris.TDI_ISOPT, DiNameList));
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

        return oscillInfomations;
    }

    /// <summary>
    /// Payload is the mode byte, the path as ASCII (characters outside ASCII become '?'), and a
    /// trailing zero, e.g. "/PRJ/project.bin" gives 18 bytes; timeoutMs is passed through.
    /// </summary>
    public override byte[] OpenFile(byte typeOpen, string pathFile, bool isSpec = false, int timeoutMs = 5000)
    {
        int code = (int)mbuf65_SubfunctionCode.MBUF65_SC_OPEN_FILE;
        byte[] path = Encoding.ASCII.GetBytes(pathFile);

        byte[] data = new byte[1 + path.Length + 1];
        data[0] = typeOpen;
        Array.Copy(path, 0, data, 1, path.Length);
        data[data.Length - 1] = 0;
        return modbusTransport.SendRequest_fun65(
            MB_Functions.MB_USER_FUNCTION_65, (ushort)code, data.Length, data, timeoutMs, 2);
    }

    /// <summary>
    /// One-byte payload carrying the id returned by OpenFile.
    /// </summary>
    public override byte[] CloseFile(byte id, bool isSpec = false)
    {
        int code = (int)mbuf65_SubfunctionCode.MBUF65_SC_CLOSE_FILE;
        byte[] data = new byte[1];
        data[0] = id;
        return modbusTransport.SendRequest_fun65(
            MB_Functions.MB_USER_FUNCTION_65, (ushort)code, data.Length, data, 1000, 2);
    }

    /// <summary>
    /// Получает блок данных из открытого на МП файла
    /// </summary>
    /// <param name="id">номер файла</param>
    /// <param name="offset">смещение в открыытом файле</param>
    /// <param name="lenghtData">размер запрошаемого блока</param>
    /// <returns></returns>
    public override byte[] GetBlockFile(byte id, int offset, byte lenghtData, bool isSpec = false)
    {
        // Six-byte payload: id, four offset bytes from Convert.GetByte, and the block length, so
        // one request fetches at most 255 bytes.
        int code = (int)mbuf65_SubfunctionCode.MBUF65_SC_READ_FILE;
        byte[] data = new byte[6];
        data[0] = id;
        var offs = Utility.Convert.GetByte(offset);
        Array.Copy(offs, 0, data, 1, offs.Length);
        data[5] = lenghtData;
        // isSpec routes through SendRequestAddr249_fun65 with 3 instead of 2 as the last argument.
        if (isSpec)
        {
            return modbusTransport.SendRequestAddr249_fun65(
                MB_Functions.MB_USER_FUNCTION_65, (ushort)code, data.Length, data, 1000, 3);
        }
        return modbusTransport.SendRequest_fun65(
            MB_Functions.MB_USER_FUNCTION_65, (ushort)code, data.Length, data, 1000, 2);
    }

    /// <summary>
    /// Получает блок данных из открытого на МП файла
    /// </summary>
    /// <param name="id">номер файла</param>
    /// <param name="offset">смещение в открыытом файле</param>
    /// <param name="lenghtData">размер запрошаемого блока</param>
    /// <returns></returns>
    public override byte[] GetBlockFile(byte id, int offset, byte lenghtData)
    {
        return GetBlockFile(id, offset, lenghtData, false);
    }

    /// <summary>
    /// Получает файл с программными настройками
    /// </summary>
    /// <param name="inf">информация о файле</param>
    /// <returns></returns>
    public override byte[] GetFile(FileInfomations inf, bool isSpec = false)
    {
        // Reads the whole file in blocks of 241 bytes with a shorter last block, e.g. 500 bytes
        // take 241, 241 and 18; a zero-size file returns an empty array without any request.
        int fileLen = (int)inf.sizeFile;
        byte[] file = new byte[fileLen];
        int loaded = 0;
        while (loaded < fileLen)
        {
            byte LOAD_FILE_BLOCK_SIZE;
            if ((fileLen - loaded) / 241 > 0)
                LOAD_FILE_BLOCK_SIZE = 241;
            else
                LOAD_FILE_BLOCK_SIZE = (byte)((fileLen - loaded) % 241);

            byte[] resp = GetBlockFile(inf.id, loaded, LOAD_FILE_BLOCK_SIZE, isSpec);
            // Any block without reply fails the whole download with null.
            if ((resp == null) || (resp.Length == 0))
            {
                return null;
            }

            byte id = resp[0];
            int offs = (int)Utility.Convert.GetDWord(resp, 1);
            // Reply layout is id byte, four offset bytes, then data from byte 5; only the
            // requested length is copied, placed at loaded.
            Array.Copy(resp, 5, file, loaded, LOAD_FILE_BLOCK_SIZE);
            loaded += LOAD_FILE_BLOCK_SIZE;
        }

        return file;
    }

    /// <summary>
    /// Получает файл с программными настройками
    /// </summary>
    /// <param name="inf">информация о файле</param>
    /// <returns></returns>
    public override byte[] GetFile(FileInfomations inf)
    {
        return GetFile(inf, false);
    }

    /// <summary>
    /// Устанавливает блок данных в открытом файле
    /// </summary>
    /// <param name="id">номер файла</param>
    /// <param name="offset">смещение в открытом файле</param>
    /// <param name="data">блок данных</param>
    /// <param name="lenghtData">длина блока данных</param>
    /// <returns>ответ</returns>
    public override byte[] SetBlockFile(
        byte id, int offset, byte[] data, int lenghtData, bool isSpec = false
    )
    {
        // Payload is id, four offset bytes and lenghtData bytes from data; the reply is accepted
        // only if bytes 1-4, read high byte first, equal offset, e.g. offset 470 must come back as
        // 00 00 01 D6; otherwise null.
        ushort code = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_WRITE_FILE;
        byte[] dataSend = new byte[5 + lenghtData];
        dataSend[0] = id;
        Array.Copy(Utility.Convert.GetByte(offset), 0, dataSend, 1, 4);
        Array.Copy(data, 0, dataSend, 5, lenghtData);
        byte[] resp = modbusTransport.SendRequest_fun65(
            MB_Functions.MB_USER_FUNCTION_65, code, dataSend.Length, dataSend, 1000, 2);
        if (resp != null && resp.Length > 5)
        {
            if ((resp[1] << 24 | resp[2] << 16 | resp[3] << 8 | resp[4]) == offset)
            {
                return resp;
            }
        }

        return null;
    }

    /// <summary>
    /// Передаёт файл с настройками. Создат файл, затем загоняет в него данные, закрывает файл и ставит его открываться в ОА
    /// </summary>
    /// <param name="fileFk"></param>
    public override bool SetFileConfiguration(FileStream fileFk)
    {
        // Mode 0 is passed to OpenFile for the project path, and byte 0 of its reply serves as the
        // file id for all writes and the close.
        byte[] resp = OpenFile(0, "/PRJ/project.bin");
        if (resp == null)
            return false;
        // Blocks are 235 bytes, e.g. a 500-byte file goes out as 235, 235 and 30 at offsets 0, 235
        // and 470.
        byte LOAD_FILE_BLOCK_SIZE = 235;
        byte[] block = new byte[LOAD_FILE_BLOCK_SIZE];
        int loaded = 0;
        while (loaded < fileFk.Length)
        {
            // The stream is read from its current position, so it must start at 0 for the offsets
            // sent to match the file.
            int curLen = fileFk.Read(block, 0, LOAD_FILE_BLOCK_SIZE);
            // Each block gets up to 3 attempts. The third failure aborts the whole upload: the file
            // is closed on the device without ApplyFileConfig.
            for (int i = 1, cntAttempts = 3; i <= cntAttempts; i++)
            {
                if (SetBlockFile(resp[0], loaded, block, curLen, false) != null)
                    break;
                if (i == cntAttempts)
                {
                    CloseFile(resp[0]);
                    return false;
                }
            }

            loaded += curLen;
        }

        // The close comes before ApplyFileConfig with its default type 0, and the apply reply is
        // not checked.
        CloseFile(resp[0]);
        ApplyFileConfig();
        return true;
    }

    public override bool SetFileConfiguration(byte[] fileFk)
    {
        // Same upload as the stream overload.
        Stream fileFkStream = new MemoryStream(fileFk);
        byte[] resp = OpenFile(0, "/PRJ/project.bin");
        if (resp == null)
            return false;
        byte LOAD_FILE_BLOCK_SIZE = 235;
        byte[] block = new byte[LOAD_FILE_BLOCK_SIZE];
        int loaded = 0;
        while (loaded < fileFk.Length)
        {
            int curLen = fileFkStream.Read(block, 0, LOAD_FILE_BLOCK_SIZE);
            for (int i = 1, cntAttempts = 3; i <= cntAttempts; i++)
            {
                if (SetBlockFile(resp[0], loaded, block, curLen, false) != null)
                    break;
                if (i == cntAttempts)
                {
                    CloseFile(resp[0]);
                    return false;
                }
            }

            loaded += curLen;
        }

        CloseFile(resp[0]);
        ApplyFileConfig();
        return true;
    }

    /// <summary>
    /// Запрос применения обновления файла с программными настройками
    /// </summary>
    /// <param name="typeApply">0 – применить заданные настройки; 1 – создать бэкап и применить заданные настройки</param>
    public override byte[] ApplyFileConfig(byte typeApply = 0)
    {
        // Sends typeApply as the single payload byte and returns the raw reply.
        ushort code = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_APPLY_PROJECT;
        byte[] data = new byte[1];
        data[0] = typeApply;
        return modbusTransport.SendRequest_fun65(
            MB_Functions.MB_USER_FUNCTION_65, code, data.Length, data, 1000, 2);
    }

    /// <summary>
    /// Writes 1 to register 0x2014; true when a reply arrives.
    /// </summary>
    public override bool SetModeTestCan()
    {
        var data = new ushort[]
        {
            0x1
        };
        return modbusTransport.SendRequest(
                   MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x2014, 1, data
               ) != null;
    }

    /// <summary>
    /// Команда применения новых настроек COM-портов
    /// </summary>
    /// <returns></returns>
    public bool ApplyConnectionSettings()
    {
        // Command 0xB to register 1.
        var data = new[]
        {
            (ushort)0xB
        };
        return modbusTransport.SendRequest(
                   MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x1, data.Length, data
               ) != null;
    }

    /// <summary>
    /// Команда применения новых настроек Ethernet-подключения
    /// </summary>
    /// <returns></returns>
    public override bool ApplyEthernetSettings()
    {
        // Command 0xC to register 1.
        var data = new[]
        {
            (ushort)0xC
        };
        return modbusTransport.SendRequest(
                   MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x1, data.Length, data
               ) != null;
    }

    /// <summary>
    /// numSpeed goes to register 0x2020 unchanged.
    /// </summary>
    public override bool SetSpeedTestCan(ushort numSpeed)
    {
        var data = new ushort[]
        {
            numSpeed
        };
        return modbusTransport.SendRequest(
                   MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x2020, 1, data
               ) != null;
    }

    /// <summary>
    /// Sends the value 0x2015 to command register 1; the reply is ignored and true is returned.
    /// </summary>
    public override bool ResetModeTestCan()
    {
        var data = new[]
        {
            (ushort)0x2015
        };
        modbusTransport.SendRequest(
            MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x1, 1, data
        );
        return true;
    }

    /// <summary>
    /// Six registers from 0x0210 through the base class's ReadRegisters.
    /// </summary>
    public override ushort[] GetPowerQualityState()
    {
        return ReadRegisters(0x0210, 0x6);
    }

    /// <summary>
    /// Reads 25 registers (50 bytes) from 0x910; a missing or shorter reply gives null. Byte
    /// offsets: version 0, revision 2, slot 4, diagnostic word 6, port 0 link 8, MAC 10-15, IP
    /// 16-19, mask 20-23, gateway 24-27, serial 28, then port 1 link 30, MAC 32-37, IP 38-41, mask
    /// 42-45, gateway 46-49.
    /// </summary>
    public override EthBpInfo GetEthDiag()
    {
        ushort addr = 0x910;
        int lenBuf = 25;
        byte[] ret = modbusTransport.SendRequest(
            MB_Functions.MB_READ_HOLDING_REGISTERS, addr, lenBuf, null);
        if (ret == null || ret.Length < (lenBuf * 2))
            return null;
        var res = new EthBpInfo();
        int arrIdx = 0;
        {
            int ver32 = (int)Convert.GetWord(ret, arrIdx);
            // Same 5/5/6 split as GetVersionPO: the word 0x0845 gives 1, 1 and 5.
            res.Version[0] = ((ver32 & 0x0F800) >> 11);
            res.Version[1] = ((ver32 & 0x007C0) >> 6);
            res.Version[2] = (ver32 & 0x0003F);
            res.VersionRev = (int)Convert.GetWord(ret, arrIdx + 2);
            res.Slot = (int)Convert.GetWord(ret, arrIdx + 4);
            res.DiagWord = (int)Convert.GetWord(ret, arrIdx + 6);
            res.isLinkUp[0] = Convert.GetWord(ret, arrIdx + 8) != 0;
            // Multi-word values are built lowest word first: the word at the smaller offset fills
            // bits 0-15, the next bits 16-31, and for the MAC bits 32-47; each word is read with
            // Convert.GetWordInv.
            res.mac[0] = Convert.GetWordInv(ret, arrIdx + 10)
                | ((ulong)Convert.GetWordInv(ret, arrIdx + 12) << 16)
                | ((ulong)Convert.GetWordInv(ret, arrIdx + 14) << 32);
            res.ip[0] = (int)Convert.GetWordInv(ret, arrIdx + 16)
                | ((int)Convert.GetWordInv(ret, arrIdx + 18) << 16);
            res.mask[0] = (int)Convert.GetWordInv(ret, arrIdx + 20)
                | ((int)Convert.GetWordInv(ret, arrIdx + 22) << 16);
            res.gw[0] = (int)Convert.GetWordInv(ret, arrIdx + 24)
                | ((int)Convert.GetWordInv(ret, arrIdx + 26) << 16);
            res.SerialNum = (int)Convert.GetWord(ret, arrIdx + 28);
            res.isLinkUp[1] = Convert.GetWord(ret, arrIdx + 30) != 0;
            res.mac[1] = Convert.GetWordInv(ret, arrIdx + 32)
                | ((ulong)Convert.GetWordInv(ret, arrIdx + 34) << 16)
                | ((ulong)Convert.GetWordInv(ret, arrIdx + 36) << 32);
            res.ip[1] = (int)Convert.GetWordInv(ret, arrIdx + 38)
                | ((int)Convert.GetWordInv(ret, arrIdx + 40) << 16);
            res.mask[1] = (int)Convert.GetWordInv(ret, arrIdx + 42)
                | ((int)Convert.GetWordInv(ret, arrIdx + 44) << 16);
            res.gw[1] = (int)Convert.GetWordInv(ret, arrIdx + 46)
                | ((int)Convert.GetWordInv(ret, arrIdx + 48) << 16);
        }

        return res;
    }
}
