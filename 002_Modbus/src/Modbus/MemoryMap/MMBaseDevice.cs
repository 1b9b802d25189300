/*
 * A device's Modbus register map: one Modbus transport, created by the constructor, carries every
 * request the instance sends. A long list of virtual device operations either throws
 * NotImplementedException or returns a placeholder value, and a derived device class overrides the
 * ones it supports. The concrete methods pick a register address and payload, send one request
 * through SendRequest, or through SendRequestAddr for slave 247, and most of them treat a null
 * reply as failure. ReadRegisters, ReadRegister and GetFloats turn raw reply bytes into words or
 * floats and reject replies of the wrong length. The static GetId needs no instance: it opens its
 * own Modbus over a given transport and probes the id register at two base offsets.
 */
using System;
using System.Threading;
using IrisTransport;
using NLog;
using Modbus.ModbusClient;
using Modbus.Utility;
using Convert = Modbus.Utility.Convert;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Modbus.MemoryMap
{
    /// <summary>
    /// Base for concrete device maps. Members whose body throws can be used only on a derived class
    /// that overrides them. Members that return 0 or a one-element array give a value that looks
    /// like a real reading, so a caller can't tell a missing override from data.
    /// </summary>
    public abstract class MMBaseDevice
    {
        #region Константы
        /// <summary>
        /// Fixed bus addresses.
        /// </summary>
        public const int ETH_BACKPACK_MODBUS_ADDR = 247;
        /// <summary>
        /// The value 250 lies in the 248–255 range that standard Modbus reserves, above the 247
        /// used here for the Ethernet backpack. Nothing in this class sends to it.
        /// </summary>
        public const int T113_MODBUS_ADDR = 250;
        #endregion

        #region Types
        /// <summary>
        /// Diagnostic record for the Ethernet backpack, filled by overrides of GetEthDiag and
        /// GetEthDiag2. Each two-element array holds one entry per network interface, at index 0 or
        /// 1.
        /// </summary>
        public class EthBpInfo
        {
            public int VersionRev;                                          // Rev верии по
            public int Slot;
            public int[] Version = new int[3];                              // Версия по(major, minor, smallFix)
            public int DiagWord;
            public int SerialNum;
            public bool[] isLinkUp = new bool[2];                       // флаг подключения кабеля по ETH
            public ulong[] mac = new ulong[2];                       // mac-адреса интерфейсов
            public int[] ip = new int[2];                            // ip-адреса интерфейсов 
            public int[] mask = new int[2];                          // маски подсети интерфейсов
            public int[] gw = new int[2];                            // шлюзы по умолчанию интерфейсов
        }

        /// <summary>
        /// Result of GetDevState, decoded from a single read of ten registers starting at 0x120.
        /// </summary>
        public class DevState
        {
            /// <summary>
            /// Taken as a double word from reply bytes 0–3, which are registers 0x120 and 0x121.
            /// </summary>
            public uint SelfDiagWord;
            /// <summary>
            /// Taken from reply bytes 18–19: byte offset 18 is register index 9, so 0x120 + 9 =
            /// 0x129. This is the last of the ten registers read.
            /// </summary>
            public int AccessLevel;
            /// <summary>
            /// Raw word from reply bytes 8–9, which is register 0x124. No scaling is applied when
            /// it is decoded.
            /// </summary>
            public uint CpuLoadPercent;
        }

        /// <summary>
        /// Values run from 0 to 3 in rising order. SetSettings takes one as its acl argument, with
        /// ACL_1_WRITE as the default.
        /// </summary>
        public enum ACCESS_LEVEL
        {
            ACL_0_READ = 0,
            ACL_1_WRITE,
            ACL_2_CALIB,
            ACL_3_SERVICE
        }


        /// <summary>
        /// Counts of discrete and analog inputs and outputs, returned by GetHwInfo overrides.
        /// </summary>
        public class HwInOutInfo
        {
            public int countDo;
            public int countDi;
            public int countAo;
            public int countAi;

            /// <summary>
            /// Compares the four counts field by field and returns false for a null argument. It is
            /// a plain method, not an override of Equals, so == and hash-based collections still
            /// compare these objects by reference.
            /// </summary>
            public bool Equal(HwInOutInfo info)
            {
                if (info == null) return false;
                if (countDi != info.countDi ||
                    countDo != info.countDo ||
                    countAi != info.countAi ||
                    countAo != info.countAo) return false;

                return true;
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Backing value for IdDevice. The constructor sets it to 0 and no other method in this
        /// class writes it, so a derived class must assign it for IdDevice to report anything else.
        /// </summary>
        protected uint idDevice_;
        #endregion

        #region Properties
        // id Устройства
        public virtual uint IdDevice
        {
            get { return idDevice_; }
        }

        #endregion

        #region Members
        
        #region Fields
        // для синхронизации Модбас запросов при работе с одного потока по USB
        private AutoResetEvent Mutex_ = new AutoResetEvent(true);
        /// <summary>
        /// Shared channel for all requests built in this class. GetId calls
        /// SerialPortActive.IsConnected() directly, so an active transport must be attached before
        /// GetId runs.
        /// </summary>
        public Modbus modbusTransport;

        // 26.12.19 изменения
        public virtual string NAME_DEVICE { get; set; }
        /// <summary>
        /// These counts and the layout values below are auto-properties that start at 0 or null.
        /// Nothing in this class reads them, so their meaning comes only from derived classes that
        /// set or override them.
        /// </summary>
        public virtual int COUNT_BLINKERS { get; set; }
        public virtual int COUNT_ADC { get; set; }

        public virtual int COUNT_AOS { get; set; }
        public virtual int COUNT_DI { get; set; }
        public virtual int COUNT_DO { get; set; }
        public virtual int COUNT_BOS { get; set; }
        public virtual int COUNT_DIODS { get; set; }
        public virtual int COUNT_BIS { get; set; }
        public virtual int COUNT_SIGN_DIAG { get; set; }
        public virtual int ADDR_MAXIM { get; set; }
        public virtual int BASE_ADDR_AOS_ADC { get; set; }
        public virtual int BASE_ADDR_AOS_SECONDARY { get; set; }

        /// <summary>
        /// Start register and length pair for data blocks. Like the counts above, it is only a
        /// layout slot here, with no value assigned by this class.
        /// </summary>
        public virtual int StartAddrAosData { get; set; }
        public virtual int LengthOneData { get; set; }

        /// <summary>
        /// Further layout slots for settings blocks. They stay at 0 unless a derived class assigns
        /// them.
        /// </summary>
        public virtual int StartAddrAosSettings { get; set; }
        public virtual int StartAddrSettingsCos { get; set; }
        public virtual int LengthOneSetting { get; set; }
        public virtual int StartAddrAosDcSettings { get; set; }

        #endregion

        #region Methods
        /// <summary>
        /// Register 0x0100 (256). GetId reads it on the shared transport. The static GetId probes
        /// both it and 0xb100. GetEth_SerialNum and SetEth_SerialNum address the register one above
        /// it on slave 247.
        /// </summary>
        public static int ADDR_ID_DEVICE
        {
            get
            {
                return 0x0100;
            }
        }

        /// <summary>
        /// Builds the transport with the parameterless Modbus constructor, unlike the static GetId,
        /// which passes a transport in. IdDevice then reads 0 until a derived class sets the id.
        /// </summary>
        public MMBaseDevice()
        {
            modbusTransport = new Modbus();
            idDevice_ = 0x00;
        }

        /// <summary>
        /// Throws unless overridden, like every member below whose body is a bare throw. Any call
        /// path that reaches the base version fails with NotImplementedException.
        /// </summary>
        public virtual Boolean SjemAlarm()
        {
            throw new NotImplementedException();
        }
        
        public virtual uint? GetCountSensors()
        {
            throw new NotImplementedException();
        }

        public virtual uint? GetCountAkks()
        {
            throw new NotImplementedException();
        }

        public virtual float[] GetAOSSecondaryAkk()
        {
            throw new NotImplementedException();
        }

        public virtual float[] GetAOSSecondarySensor()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The overloads differ by argument: with no argument the method returns an array, and with
        /// an int it returns a single float. Each must be overridden separately.
        /// </summary>
        public virtual float GetAOSSecondaryAkk(int numSign)
        {
            throw new NotImplementedException();
        }


        public virtual object GetUstObj(int idUst)
        {
            throw new NotImplementedException();
        }

 
        /// <summary>
        /// C# picks the GetUstsCons overload by the static type of the argument. An int[] binds
        /// here, each of the four typed id arrays further down binds to its own overload, and other
        /// objects go to the object overload. A derived class must override the exact overload its
        /// callers reach.
        /// </summary>
        public virtual int[] GetUstsCons(int[] idUst)
        {
            throw new NotImplementedException();
        }

        public virtual int[] GetUstsCons(object objIdUst)
        {
            throw new NotImplementedException();
        }

        public virtual int[] GetUstsConsReadEachAddr(object objIdUst)
        {
            throw new NotImplementedException();
        }

        public virtual bool[] GetUstsConsBool(int[] idUst)
        {
            throw new NotImplementedException();
        }

        public virtual int[] GetUstsAnyAddr(object objIdUst)
        {
            throw new NotImplementedException();
        }


        public virtual byte[] GetSettingsDO()
        {
            throw new NotImplementedException();
        }

        public virtual bool SetIdDo1(int NumSign, ushort value)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetIdDo2(int NumSign, ushort value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A call with no argument binds here and a call with an int binds to the next overload, so
        /// overriding one does not affect the other.
        /// </summary>
        public virtual bool[] GetDOS()
        {
            throw new NotImplementedException();
        }

        public virtual bool[] GetDOS(int countSign)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetTestDiods(int numBit)
        {
            throw new NotImplementedException();
        }

        public virtual int GetSerialNum()
        {
            throw new NotImplementedException();
        }

        public virtual void SetSerialNum(uint SerialNum)
        {
            throw new NotImplementedException();
        }

        public virtual void SetSerialNum(String SerialNum)
        {
            throw new NotImplementedException();
        }

        public virtual void SetDateTimeProductionDevice(DateTime dateTime)
        {
            throw new NotImplementedException();
        }

        public virtual DateTime GetDateTimeProductionDevice()
        {
            throw new NotImplementedException();
        }

        public virtual DateTime GetDateTimeProductionPO()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// With no optional arguments given, isAccessSettings is true and acl is ACL_1_WRITE.
        /// </summary>
        public virtual bool SetSettings(int[] data, bool isAccessSettings = true, ACCESS_LEVEL acl = ACCESS_LEVEL.ACL_1_WRITE)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetMultipleSettingsDWords(int[] idUsts, int[] values)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A call with no arguments binds to this int[] version, not to the uint[]
        /// GetFastSettings(bool force = false) further down. C# prefers the candidate that needs no
        /// omitted optional parameters, so overriding only the bool version leaves such calls
        /// throwing.
        /// </summary>
        public virtual int[] GetFastSettings()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// The same rule applies: a call with just a transport and an address binds here, not to
        /// the three-parameter overload with force.
        /// </summary>
        public virtual int[] GetFastSettings(ref ITransport serialPort, uint addrMb)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetAccessAll(bool isSpec = false)
        {
            throw new NotImplementedException();
        }

        public virtual byte? GetAccess()
        {
            throw new NotImplementedException();
        }

        public virtual bool SynchTime(DateTime dateTime, TimeZoneInfo timeZone)
        {
            throw new NotImplementedException();
        }

        public virtual byte[] ReadTime()
        {
            throw new NotImplementedException();
        }

        public virtual bool[] GetSignalssSelfDiagnostic()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// GetDI(), GetDIv2(int) and GetDI(int numWord) are separate virtual members. Passing an
        /// int to GetDI reaches the numWord overload, not GetDIv2.
        /// </summary>
        public virtual bool[] GetDI()
        {
            throw new NotImplementedException();
        }

        public virtual bool[] GetDIv2(int countDi)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Selected whenever GetDI is called with one int argument.
        /// </summary>
        public virtual bool[] GetDI(int numWord)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Calling GetSettings() binds here rather than to GetSettings(bool force = false) further
        /// down.
        /// </summary>
        public virtual int[] GetSettings()
        {
            throw new NotImplementedException();
        }

        public virtual int[] GetVoltageColors()
        {
            throw new NotImplementedException();
        }

        public virtual int[] GetMaximetersSetting()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Three overloads are chosen by the value type: an int, a bool plus a bit number, or a
        /// String.
        /// </summary>
        public virtual bool SetUst(int idUst, int val)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetUst(int idUst, bool val, int numBit)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetUst(int idUst, String val)
        {
            throw new NotImplementedException();
        }

        public virtual void SetDo(int numDo, bool val)
        {
            throw new NotImplementedException();
        }

        public virtual void SetDoExt(int numDo, bool val)
        {
            throw new NotImplementedException();
        }

        public virtual bool[] GetDO()
        {
            throw new NotImplementedException();
        }

        public virtual bool[] GetDOv2(int countDo)
        {
            throw new NotImplementedException();
        }


        public virtual int GetUst(int idUst)
        {
            throw new NotImplementedException();
        }

        public virtual UInt64 GetUst_Int64(int idUst_)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns 0 instead of throwing, and so do the GetUtilityAOS methods below. Without an
        /// override, a caller reads zero volts or zero speed and gets no error.
        /// </summary>
        public virtual float GetAOSAdc(int numAos)
        {
            return 0;
        }


        public virtual float GetUtilityAOS5V()
        {
            return 0;
        }

        public virtual float GetUtilityAOSVbat()
        {
            return 0;
        }

        public virtual float GetUtilityAOSVref()
        {
            return 0;
        }

        public virtual float GetUtilityAOSTmcu()
        {
            return 0;
        }

        public virtual float GetUtilityAOS12VMain()
        {
            return 0;
        }

        public virtual float GetUtilityAOS12V()
        {
            return 0;
        }

        public virtual float GetUtilityAOS3_3V()
        {
            return 0;
        }

        public virtual float GetUtilityAOSSpeedFan()
        {
            return 0;
        }

        /// <summary>
        /// A placeholder one-element array whose only value is 0, as are ReadPhases and the
        /// no-argument GetAOSSecondary. A caller that loops over Length sees one zero channel.
        /// </summary>
        public virtual float[] GetAOSPremier()
        {
            return new float[1];
        }

        public virtual float[] ReadPhases()
        {
            return new float[1];
        }

        /// <summary>
        /// This no-argument overload returns an array. GetAOSSecondary(int) returns 0, while
        /// GetAOSSecondary(int, int) throws, so the result depends on which overload the call binds
        /// to.
        /// </summary>
        public virtual float[] GetAOSSecondary()
        {
            return new float[1];
        }

        public virtual float[] GetAOSPrimary()
        {
            throw new NotImplementedException();
        }

        public virtual bool[] GetPO()
        {
            throw new NotImplementedException();
        }

        public virtual bool[] GetPOOsc()
        {
            throw new NotImplementedException();
        }

        public virtual bool[] GetFlagOscPO()
        {
            throw new NotImplementedException();
        }

        public virtual byte[] GetMaskFlagOscPO()
        {
            throw new NotImplementedException();
        }


        public virtual bool[] GetFlagPO()
        {
            throw new NotImplementedException();
        }

        public virtual byte[] GetMaskFlagPO()
        {
            throw new NotImplementedException();
        }

        public virtual void SetPoFlag(int numDo, bool val)
        {
            throw new NotImplementedException();
        }

        public virtual void SetPoFlags(bool[] maskEdit, bool[] maskVal)
        {
            throw new NotImplementedException();
        }

        public virtual void SetOscPoFlag(int numDo, bool val)
        {
            throw new NotImplementedException();
        }

        public virtual void SetOscPoFlags(bool[] maskEdit, bool[] maskVal)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Unlike the one-argument form, which returns 0, this two-argument form throws unless
        /// overridden.
        /// </summary>
        public virtual float GetAOSSecondary(int numAos, int baseAddr)
        {
            throw new NotImplementedException();
        }

        public virtual float[] GetAOSPowerSecondary()
        {
            throw new NotImplementedException();
        }

        public virtual float GetAOSPrimary(int numAos, int baseAddr)
        {
            throw new NotImplementedException();
        }

        public virtual float[] GetAOSPowerPrimary()
        {
            throw new NotImplementedException();
        }

        public virtual float GetAOSFreqPrimary()
        {
            throw new NotImplementedException();
        }

        public virtual MemoryMapDevice.FileInfomations OpenFileInf(byte typeOpen, String pathFile)
        {
            throw new NotImplementedException();
        }

        public virtual byte[] SetBlockFile(byte id, int offset, byte[] data, int lenghtData, bool isSpec = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A call with three arguments binds to this overload, not to the four-parameter overload
        /// with isSpec. Overriding only the isSpec version leaves three-argument calls throwing.
        /// </summary>
        public virtual byte[] GetBlockFile(byte id, int offset, byte lenghtData)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reached only when isSpec is passed explicitly.
        /// </summary>
        public virtual byte[] GetBlockFile(byte id, int offset, byte lenghtData, bool isSpec = false)
        {
            throw new NotImplementedException();
        }

        public virtual byte[] GetFlexLogicImage(int offset, byte lenghtData)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetFileConfiguration(System.IO.FileStream fileFk)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetFileConfiguration(byte[] fileFk)
        {
            throw new NotImplementedException();
        }

        public virtual byte[] ApplyFileConfig(byte typeApply = 0)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetModeTestCan()
        {
            throw new NotImplementedException();
        }

        public virtual bool SetSpeedTestCan(ushort numSpeed)
        {
            throw new NotImplementedException();
        }

        public virtual bool ResetModeTestCan()
        {
            throw new NotImplementedException();
        }

        public virtual bool GetProcessPuskOscill()
        {
            throw new NotImplementedException();
        }

        public virtual bool SetBluetothName(String val)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Without an explicit argument, timeoutMs is 5000 and isSpec is false.
        /// </summary>
        public virtual byte[] OpenFile(byte typeOpen, String pathFile, bool isSpec = false, int timeoutMs = 5000)
        {
            throw new NotImplementedException();
        }

        public virtual byte[] CloseFile(byte id, bool isSpec = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// GetFile(inf) binds here, and only GetFile(inf, flag) reaches the overload with isSpec.
        /// </summary>
        public virtual byte[] GetFile(MemoryMapDevice.FileInfomations inf)
        {
            throw new NotImplementedException();
        }

        public virtual byte[] GetFile(MemoryMapDevice.FileInfomations inf, bool isSpec = false)
        {
            throw new NotImplementedException();
        }

        public virtual ushort? ReadCountOscill()
        {
            throw new NotImplementedException();
        }

        public virtual System.Collections.Generic.List<MemoryMapDevice.OscillInfomations> GetOscillsList(ushort count, ushort idxBaseOscil, bool isNewVer = false, List<String> DiNameList = null)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetLeftGranRange(int numAos, int numRange, float val)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetKoefGarmonic(int numAos, float val, int numGarmonic = 0)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetKoefKRange(int numAos, int numRange, float val)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetKoefBRange(int numAos, int numRange, float val)
        {
            throw new NotImplementedException();
        }

        public virtual float GetKoefGarmonic(int numAos)
        {
            throw new NotImplementedException();
        }

        public virtual float GetAdcChanelNumGarmonic(int numAos, int numGarmonic)
        {
            throw new NotImplementedException();
        }

        public virtual float GetKoef(int numAos)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetKoef(int numAos, float val)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetKoefT(int numAos, float val)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetKoefTransformT(int numAos, float val)
        {
            throw new NotImplementedException();
        }

        public virtual DateTime GetDateTime()
        {
            throw new NotImplementedException();
        }

        public virtual System.Collections.Generic.List<MemoryMapDevice.Maximetr> GetMaximetrs()
        {
            throw new NotImplementedException();
        }

        public virtual MemoryMapDevice.Maximetr GetMaximetr(int numMaxim)
        {
            throw new NotImplementedException();
        }

        public virtual byte[] get4toto()
        {
            throw new NotImplementedException();
        }

        public virtual byte[] GetSettingsRs485()
        {
            throw new NotImplementedException();
        }

        public virtual byte[] GetSettingsUsb()
        {
            throw new NotImplementedException();
        }

        public virtual byte[] SetSettingsRs485Usb(byte[] settings)
        {
            throw new NotImplementedException();
        }

        public virtual bool checkIsFirmware()
        {
            throw new NotImplementedException();
        }

        public virtual bool SetTestWd()
        {
            throw new NotImplementedException();
        }

        public virtual byte[] GetSostTestWd()
        {
            throw new NotImplementedException();
        }

        public virtual bool SetTestKeyboard(byte timeoutTest = 0)
        {
            throw new NotImplementedException();
        }

        public virtual byte[] GetSostTestKb()
        {
            throw new NotImplementedException();
        }

        public virtual byte[] GetDevInfo(byte[] listParam)
        {
            throw new NotImplementedException();
        }

        public virtual bool RebootToBootloader()
        {
            throw new NotImplementedException();
        }

        public virtual bool SetSostDiods(int Sost)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetSostDiod(int Sost, int numSign)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetSostBlinkers(int Sost)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetSostBlinkers(int numBlinker, int Sost)
        {
            throw new NotImplementedException();
        }

        public virtual bool PuskOscill()
        {
            throw new NotImplementedException();
        }
        public virtual bool ResetMaxim()
        {
            throw new NotImplementedException();
        }

        public virtual bool RestartDevice()
        {
            throw new NotImplementedException();
        }

        public virtual bool DeleteAllOscill()
        {
            throw new NotImplementedException();
        }

        public virtual bool SaveTableCalibr()
        {
            throw new NotImplementedException();
        }

        public virtual bool RecoveryFactoryTableCalibr()
        {
            throw new NotImplementedException();
        }

        public virtual bool RecoveryDefaultUst()
        {
            throw new NotImplementedException();
        }

        public virtual bool ResetTechRegistration()
        {
            throw new NotImplementedException();
        }

        public virtual bool ApplyUsts()
        {
            throw new NotImplementedException();
        }

        public virtual bool SetCommandSens(ushort command)
        {
            throw new NotImplementedException();
        }


        public virtual bool SetIdxCurSens(ushort idxSens)
        {
            throw new NotImplementedException();
        }

        public virtual ushort? GetSostCommand()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the underlying SerialPort only when an active transport exists and reports
        /// TYPE_SERIAL. With no transport, or a transport of another type, it returns null, so
        /// callers must check the result.
        /// </summary>
        public virtual System.IO.Ports.SerialPort GetSerialPort()
        {
            System.IO.Ports.SerialPort port = null;

            // The Type test comes before the cast, and the cast assumes that any transport
            // reporting TYPE_SERIAL is a SerialTransport.
            if (modbusTransport.SerialPortActive != null && modbusTransport.SerialPortActive.Type == TransportType.TYPE_SERIAL)
                port = ((SerialTransport)modbusTransport.SerialPortActive).serialPort;

            return port; 
        }

        public virtual int[] GetSettingsNew()
        {
            throw new NotImplementedException();
        }

        public virtual int[] GetSettingsNew1064()
        {
            throw new NotImplementedException();
        }

        public virtual int GetVersionBLERev()
        {
            throw new NotImplementedException();
        }

        public virtual bool UpdatePOStm()
        {
            throw new NotImplementedException();
        }

        public virtual bool UpdatePOEsp()
        {
            throw new NotImplementedException();
        }
        public virtual bool ReloadRequest()
        {
            throw new NotImplementedException();
        }
        public virtual byte GetResUpdateStm32()
        {
            throw new NotImplementedException();
        }

        public virtual byte GetResUpdateGD()
        {
            throw new NotImplementedException();
        }
        public virtual bool OnBle()
        {
            throw new NotImplementedException();
        }

        public virtual bool SetSettingsNew(int[] data, bool isAccessSettings = true)
        {
            throw new NotImplementedException();
        }

        public virtual int[] GetUstsCons(MemoryMapDevice.IvaIdUst[] idUst)
        {
            throw new NotImplementedException();
        }

        public virtual int[] GetUstsCons(MemoryMapDevice.Iris120IdUst[] idUst)
        {
            throw new NotImplementedException();
        }

        public virtual int[] GetUstsCons(MemoryMapDevice.IrisBaseIdUst[] idUst)
        {
            throw new NotImplementedException();
        }

        public virtual int[] GetUstsCons(MemoryMapDevice.IrisSoptIdUst[] idUst)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetSettingsNew1064(int[] data, bool isAccessSettings = true)
        {
            throw new NotImplementedException();
        }

        public virtual ulong[] GetCounterPrimary()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Placeholder array of length one holding the element type's default value.
        /// GetAdcChanelsSettings below follows the same pattern.
        /// </summary>
        public virtual ModbusClient.MemoryMapDevice.AdcChanelsData[] GetAdcChanelsData()
        {
            return new ModbusClient.MemoryMapDevice.AdcChanelsData[1];
        }

        public virtual ModbusClient.MemoryMapDevice.AdcChanelsData GetAdcChanelData(int i)
        {
            return new ModbusClient.MemoryMapDevice.AdcChanelsData();
        }

        public virtual ModbusClient.MemoryMapDevice.AdcChanelsSettings[] GetAdcChanelsSettings()
        {
            return new ModbusClient.MemoryMapDevice.AdcChanelsSettings[1];
        }

        public virtual ModbusClient.MemoryMapDevice.AdcChanelsSettings GetAdcChanelsSettingsCos()
        {
            throw new NotImplementedException();
        }

        public virtual ModbusClient.MemoryMapDevice.AdcChanelsSettings GetAdcChanelSetting(int i)
        {
            return new ModbusClient.MemoryMapDevice.AdcChanelsSettings(20);
        }

        public virtual ushort[] GetBO()
        {
            return new ushort[1];
        }

        public virtual bool[] GetBOS()
        {
            return new bool[1];
        }

        public virtual bool[] GetDiods()
        {
            return new bool[1];
        }

        public virtual bool[] GetBI()
        {
            return new bool[1];
        }

        public virtual bool[] GetBIS()
        {
            return new bool[1];
        }

        public virtual float[] GetAOSAdc()
        {
            return new float[1];
        }

        /// <summary>
        /// Returns 0 without touching the transport.
        /// </summary>
        public virtual float GetAOSSecondary(int numAos)
        {
            return 0;
        }

        public virtual System.Nullable<int> GetIsUst(int idUst)
        {
            throw new NotImplementedException();
        }


        public virtual bool SetLeftGranRangeCos(int numRange, float val)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetKoefBRangeCos(int numRange, float val)
        {
            throw new NotImplementedException();
        }

        public virtual string GetVersionPO()
        {
            return "";
        }

        /// <summary>
        /// Placeholder revision 0. GetSubTypeDevice below likewise returns 0 when not overridden.
        /// </summary>
        public virtual int GetVersionPORev()
        {
            return 0;
        }

        public virtual string GetVersionBLE()
        {
            throw new NotImplementedException();
        }

        public virtual ushort GetSubTypeDevice()
        {
            return 0;
        }

        /// <summary>
        /// Reads the single status register 0x039A and returns null when there is no reply.
        /// </summary>
        public virtual bool? GetIsFCiC()
        {
            int ADDR_STATUSES = 0x039A;
            byte[] response = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)ADDR_STATUSES, 0x0001);

            // Bytes arrive in the Modbus high-then-low order, so response[1] is the low byte and
            // the mask tests bit 1 of the register. For example, a register value of 0x0002 (bytes
            // 00 02) gives true, and 0x0200 gives false.
            if (response != null)
                return (response[1] & 0x02) != 0;

            return null;
        }

        /// <summary>
        /// Register 0x0001 acts as a command register. This class writes 0xa0a1, 0xa0a0, 0xa0b3,
        /// 0xa0a2, 10, 22 and 23 to it. This method returns true whatever the reply.
        /// </summary>
        public virtual bool SetModeFCiC()
        {
            ushort[] data = new ushort[1] { 0xa0a1 };
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x0001, 1, data);
            // Only SetModeFCiC and ResetModeFCiC call ResetSerial after their write. The other
            // command writes to register 1 leave the port as it is.
            modbusTransport.ResetSerial();
            return true;
        }

        /// <summary>
        /// Same command register and same ResetSerial step as SetModeFCiC, with 0xa0a0. It returns
        /// true regardless of the reply.
        /// </summary>
        public virtual bool ResetModeFCiC()
        {
            ushort[] data = new ushort[1] { 0xa0a0 };
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x0001, 1, data);
            modbusTransport.ResetSerial();
            return true;
        }

        /// <summary>
        /// Register 0x1002 is set to 0 when isAdcValue is true and to 1 otherwise. IsAdcValFCiC
        /// reads the same register back. The return value is true whatever the reply.
        /// </summary>
        public virtual bool SetTypeValueFCiC(bool isAdcValue)
        {
            ushort[] data = new ushort[1];

            if (isAdcValue) data[0] = 0;
            else data[0] = 1;

            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x1002, 1, data);

            return true;
        }

        /// <summary>
        /// A read with no reply returns true, the same result as a register holding 0, so a lost
        /// link looks like the ADC-value setting.
        /// </summary>
        public virtual bool IsAdcValFCiC()
        {
            int ADDR_TYPE = 0x1002;
            byte[] response = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)ADDR_TYPE, 0x0001);
            if (response == null)
                return true;

            // Both bytes zero means register value 0, the value SetTypeValueFCiC writes for ADC
            // values. Any other value, such as 1 (bytes 00 01), gives false.
            return response[0] == 0 && response[1] == 0;
        }

        /// <summary>
        /// Writes command 0xa0b3 to register 1 once and returns true whatever the reply.
        /// </summary>
        public virtual bool SaveCalibrationTable(int timeWaitResponse_ms = 1000)
        {
            ushort[] data = new ushort[1] { 0xa0b3 };
            modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x0001, 1, data);
            return true;
        }

        /// <summary>
        /// Unlike the FCiC commands, success here comes from the reply: true only when SendRequest
        /// returns something other than null.
        /// </summary>
        public virtual bool SetTestDiods()
        {
            ushort[] data = new ushort[1] { 0xa0a2 };
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x0001, 1, data) != null;
        }

        /// <summary>
        /// Writes the value 2 to register 0x0123 instead of to the command register. Success means
        /// a non-null reply.
        /// </summary>
        public virtual bool SetTestDiodsManual()
        {
            ushort ADDR_TEST_DIODS = 0x0123;
            ushort[] data = new ushort[1] { 2 };
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, ADDR_TEST_DIODS, 1, data) != null;
        }

        /// <summary>
        /// Command 10 goes to register 1. The register count passed is data.Length, which is 1.
        /// </summary>
        public virtual bool SendFormatFileSystem()
        {
            ushort[] data = new ushort[1] { 10 };
            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x0001, data.Length, data) != null;
        }

        /// <summary>
        /// The return value only says whether register 0x0254 answered. The flag itself goes out
        /// through the ref argument as true for any nonzero word.
        /// </summary>
        public virtual bool GetEthBackpackAuto(ref bool hasEthBpFlag)
        {
            ushort ADDR_ETH_BP_FLAG = 0x0254;
            byte[] buff = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, ADDR_ETH_BP_FLAG, 1);

            // On failure, hasEthBpFlag is not assigned and keeps whatever the caller passed in.
            if (buff == null || buff.Length == 0)
                return false;
            hasEthBpFlag = Utility.Convert.GetWord(buff, 0) != 0;
            return true;
        }

        /// <summary>
        /// Not virtual, so a derived class cannot replace it. It follows the same pattern for
        /// register 0x0259: false leaves counter unchanged, and true stores the word.
        /// </summary>
        public bool GetKeyChangeCounter(ref ushort counter)
        {
            ushort ADDR_KEY_CHANGE_COUNTER = 0x0259;
            byte[] buff = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, ADDR_KEY_CHANGE_COUNTER, 1);

            if (buff == null || buff.Length == 0)
                return false;
            counter = (ushort)Utility.Convert.GetWord(buff, 0);
            return true;
        }

        /// <summary>
        /// Only a call that passes force explicitly, or a derived-type call that resolves here,
        /// reaches this uint[] version. GetFastSettings() with no arguments binds to the int[]
        /// overload above.
        /// </summary>
        public virtual uint[] GetFastSettings(bool force = false)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Reached only when force is given. Two-argument calls bind to the earlier int[] overload.
        /// </summary>
        public virtual uint[] GetFastSettings(ref ITransport serialPort, uint addrMb, bool force = false)
        {
            throw new NotImplementedException();
        }

        public virtual void ReadFastSettingsFromDevice(ref ITransport serialPort, uint addrMb)
        {
            throw new NotImplementedException();
        }

        public virtual void ReadFastSettingsFromDevice()
        {
            throw new NotImplementedException();
        }

        public virtual void ReadSettingsFromDevice()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Both accessors throw in the base class, so even reading the property fails unless a
        /// derived class overrides it. The same holds for FastSettingsObservable.
        /// </summary>
        public virtual ObservableCollection<uint> SettingsObservable
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual ObservableCollection<uint> FastSettingsObservable
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }
        ///////////////////////////////////

        // ид устройства
        public virtual ushort GetId()
        {
            // Stays 0 when the port is not connected and when the read fails, so a result of 0
            // cannot be told apart from a device whose id register holds 0.
            int i = 0;

            // The connection check comes first, so no request is sent on a closed port.
            if (modbusTransport.SerialPortActive.IsConnected())
            {
                byte[] re = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)ADDR_ID_DEVICE, 1);
                // A null reply leaves 0.
                if (re != null)
                    i = Convert.GetWord(re[0], re[1]);
            }

            return (ushort)i;
        }
        public virtual string GetBluetothName()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// GetSettingsForService() binds to this overload. Only a call that passes a bool reaches
        /// the force overload below.
        /// </summary>
        public virtual int[] GetSettingsForService()
        {
            throw new NotImplementedException();
        }

        public virtual int[] GetSettingsForService(bool force = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reached only with an explicit bool. A call with no arguments binds to the int[]
        /// GetSettings() above.
        /// </summary>
        public virtual int[] GetSettings(bool force = false)
        {
            throw new NotImplementedException();
        }

        public virtual void ReadSettingsForServiceFromDevice()
        {
            throw new NotImplementedException();
        }

        public virtual ModbusClientNS.DevData GetDeviceData()
        {
            throw new NotImplementedException();
        }

        public virtual ModbusClientNS.DevData GetDeviceDataFromBuff(byte[] buff, ITransport transport, uint addrMb)
        {
            throw new NotImplementedException();
        }

        public virtual bool ApplyUst()
        {
            throw new NotImplementedException();
        }

        public virtual bool ApplyEthernetSettings()
        {
            throw new NotImplementedException();
        }

        public virtual bool SaveSettings(bool isAccessSettings = true)
        {
            throw new NotImplementedException();
        }

        public virtual bool RestoreUst()
        {
            throw new NotImplementedException();
        }

        public virtual bool[] GetPO_BT()
        {
            throw new NotImplementedException();
        }

        public virtual bool SaveCurrTermoSnapshot()
        {
            throw new NotImplementedException();
        }

        public virtual bool EraseAllTermoSnapshot()
        {
            throw new NotImplementedException();
        }

        public virtual ushort? ReadCountTermoSnapShot()
        {
            throw new NotImplementedException();
        }

        public virtual DateTime GetDateTimeWarrningSet()
        {
            throw new NotImplementedException();
        }
        public virtual DateTime GetDateTimeWarrningReset()
        {
            throw new NotImplementedException();
        }

        public virtual DateTime GetDateTimeAlertSet()
        {
            throw new NotImplementedException();
        }

        public virtual DateTime GetDateTimeAlertReset()
        {
            throw new NotImplementedException();
        }

        public virtual UInt32 GetDeviceWorkHours()
        {
            throw new NotImplementedException();
        }

        public virtual UInt32 GetDeviceWorkSeconds()
        {
            throw new NotImplementedException();
        }

        public virtual UInt32 GetJournalMaxCount()
        {
            throw new NotImplementedException();
        }

        public virtual bool RebootDevice()
        {
            throw new NotImplementedException();
        }

        public virtual bool SetFileCalib(System.IO.FileStream fileFk)
        {
            throw new NotImplementedException();
        }

        public virtual bool GetFileCalib(ref System.IO.FileStream fileFk)
        {
            throw new NotImplementedException();
        }

        public virtual byte[] OpenFilePack(byte typeOpen, String pathFile, byte typePack = 2)
        {
            throw new NotImplementedException();
        }

        public virtual byte[] CloseFilePack(byte id)
        {
            throw new NotImplementedException();
        }

        public virtual byte[] GetBlockFilePack(byte id, int offset, byte lenghtData)
        {
            throw new NotImplementedException();
        }

        public virtual byte[] GetFilePack(MemoryMapDevice.FileInfomations inf)
        {
            throw new NotImplementedException();
        }

        public virtual byte[] SetBlockFilePack(byte id, int offset, byte[] data, int lenghtData)
        {
            throw new NotImplementedException();
        }

        public virtual MemoryMapDevice.FileInfomations OpenFileInfPack(byte typeOpen, String pathFile)
        {
            throw new NotImplementedException();
        }

        public virtual int GetTypeRukzak()
        {
            throw new NotImplementedException();
        }

        public virtual bool GetTypeRukzakAuto(ref int rukzType)
        {
            throw new NotImplementedException();
        }

        public virtual HwInOutInfo GetHwInfo()
        {
            throw new NotImplementedException();
        }

        public virtual bool SetTypeRukzak(int val)
        {
            throw new NotImplementedException();
        }

        public virtual int[] GetAosBpSettings()
        {
            throw new NotImplementedException();
        }

        public virtual int GetAosTypeBind(int val)
        {
            throw new NotImplementedException();
        }

        public virtual Int32 GetAosTypeSetting(int val)
        {
            throw new NotImplementedException();
        }

        public virtual int[] GetAosValues()
        {
            throw new NotImplementedException();
        }

        public virtual float[] GetAisValuesFloat()
        {
            throw new NotImplementedException();
        }


        public virtual bool SetAosTypeBind(int idx, int val)
        {
            throw new NotImplementedException();
        }


        public virtual bool SetAosTypeSetting(int idx, int val)
        {
            throw new NotImplementedException();
        }

        public virtual int GetFirmWareSlot()
        {
            throw new NotImplementedException();
        }

        public virtual int GetResUpdateEsp32()
        {
            throw new NotImplementedException();
        }

        public virtual int GetDurationOsc()
        {
            throw new NotImplementedException();
        }


        public virtual EthBpInfo GetEthDiag()
        {
            throw new NotImplementedException();
        }

        public virtual EthBpInfo GetEthDiag2()
        {
            throw new NotImplementedException();
        }

        public virtual string GetVersionEth()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Commands 22 (enable) and 23 (disable) go to register 1 on the default slave. Success
        /// means a non-null reply.
        /// </summary>
        public virtual bool SetEthBackpackAccess(bool isEnabled)
        {
            ushort[] data = new ushort[1];

            if (isEnabled) data[0] = 22;
            else data[0] = 23;

            return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x0001, data.Length, data) != null;
        }

        /// <summary>
        /// Register 2321 (0x0911) is read through SendRequest, not on slave 247. A result of 0
        /// stands both for no reply and for a real revision 0.
        /// </summary>
        public virtual int GetEthBackpackSoftwareRevision()
        {
            ushort ADDR_REV = 2321;
            byte[] buff = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)ADDR_REV, 1);

            if (buff == null || buff.Length == 0)
                return 0;
            return (int)Utility.Convert.GetWord(buff, 0);
        }

        /// <summary>
        /// Same pattern as the revision read, using register 2322 (0x0912). A result of 0 covers
        /// both no reply and slot 0.
        /// </summary>
        public virtual int GetEthBackpackSoftwareSlot()
        {
            ushort ADDR_SLOT = 2322;
            byte[] buff = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)ADDR_SLOT, 1);

            if (buff == null || buff.Length == 0)
                return 0;
            return (int)Utility.Convert.GetWord(buff, 0);
        }

        /// <summary>
        /// Reads two registers, 0x0101 and 0x0102, from slave 247 and joins them into one 32-bit
        /// value with GetDWord.
        /// </summary>
        public virtual int GetEth_SerialNum()
        {
            byte[] response = modbusTransport.SendRequestAddr(ETH_BACKPACK_MODBUS_ADDR, MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)(ADDR_ID_DEVICE + 0x01), 0x02);

            return Utility.Convert.GetDWord(response, 0);
        }

        /// <summary>
        /// GetWords splits the number into the same two registers on slave 247 that
        /// GetEth_SerialNum reads. The write is a single write-multiple, and its reply is not
        /// examined.
        /// </summary>
        public virtual void SetEth_SerialNum(UInt32 SerialNum)
        {
            ushort[] data = Utility.Convert.GetWords(SerialNum);
            modbusTransport.SendRequestAddr(ETH_BACKPACK_MODBUS_ADDR, MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, (ushort)(ADDR_ID_DEVICE + 0x01), data.Length, data);
        }

        /// <summary>
        /// Reads registers 0x0103 and 0x0104 from slave 247. Byte 0 holds the day in its top five
        /// bits and the top three month bits in its low three bits. Byte 1 holds the low month bit
        /// in bit 7 and the year minus 2000 in bits 0–6. Bytes 2 and 3 hold the minute and the
        /// hour.
        /// </summary>
        public virtual DateTime GetEth_DateTimeProductionDevice()
        {
            ushort ADDR_DATE_TIME_PRODUCTION = 0x0100 + 0x03;
            byte[] dateTimeProductionDevice = modbusTransport.SendRequestAddr(ETH_BACKPACK_MODBUS_ADDR, MB_Functions.MB_READ_HOLDING_REGISTERS, ADDR_DATE_TIME_PRODUCTION, 2);

            // With no reply, the result is DateTime's default value rather than null.
            if (dateTimeProductionDevice == null)
                return default(DateTime);
            int index = 0;
            // Keeps the top five bits. For example, byte 0x79 gives 0x79 >> 3 = 15.
            int day = ((dateTimeProductionDevice[index] >> 3) & 0x1f);
            // Joins byte 0's low three bits with byte 1's top bit. For example, bytes 0x79 and
            // 0x95 give (0xF2 | 1) & 0x0F = 3.
            int month = ((dateTimeProductionDevice[index] << 1) | (dateTimeProductionDevice[index + 1] >> 7)) & 0x0f;
            // Seven bits of year offset. For example, 0x95 & 0x7F = 21.
            int year = 2000 + (dateTimeProductionDevice[index + 1] & 0x7f);
            index += 2;
            // The variable named second takes byte 2 and is passed to the DateTime constructor as
            // the minute. The variable named minute takes byte 3 and is passed as the hour, which
            // matches the setter's byte order. Seconds always come back as 0.
            int second = dateTimeProductionDevice[index]; index++;
            int minute = dateTimeProductionDevice[index];
            // An unset month or day of 0 is raised to 1 so that the DateTime constructor accepts
            // the value.
            if (month == 0) month = 1;
            if (day == 0) day = 1;
            return new DateTime(year, month, day, minute, second, 0);
        }

        /// <summary>
        /// Packs the date into four bytes in the layout the getter decodes, then sends them as two
        /// words to 0x0103 on slave 247. Seconds are not stored.
        /// </summary>
        public virtual void SetEth_DateTimeProductionDevice(DateTime dateTime)
        {
            ushort ADDR_DATE_TIME_PRODUCTION = 0x0100 + 0x03;
            byte[] data = new byte[4];
            int index = 0;
            // The day goes into the top five bits, so 15 becomes 0x78. The next step ORs in Month
            // >> 1, which is 1 for a month of 3.
            data[index] = (byte)(dateTime.Day << 3);
            data[index] = (byte)((data[index] & 0xf8) | (dateTime.Month >> 1));
            index++;
            data[index] = (byte)((dateTime.Month & 0x1) << 7);
            // The year offset must fit in seven bits, so only years 2000 to 2127 round-trip
            // intact.
            data[index] = (byte)((data[index] & 0x80) | (dateTime.Year - 2000));
            index++;
            // Byte 2 holds the minute and byte 3 the hour, which is the order the getter reads
            // them back.
            data[index] = (byte)dateTime.Minute;
            index++;
            data[index] = (byte)dateTime.Hour;

            // Pairs bytes 0–1 and 2–3 into the two register words with GetWord before a single
            // write-multiple.
            ushort[] writeDateData = new ushort[2];
            writeDateData[0] = (ushort)Utility.Convert.GetWord(data, 0);
            writeDateData[1] = (ushort)Utility.Convert.GetWord(data, 2);
            modbusTransport.SendRequestAddr(ETH_BACKPACK_MODBUS_ADDR, MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, ADDR_DATE_TIME_PRODUCTION, 2, writeDateData);
        }

        /// <summary>
        /// Writes a fixed value to password register 0x012A on slave 247, the same address
        /// SetAccess uses on the default slave. It returns true whatever the reply.
        /// </summary>
        public virtual bool SetEth_AccessAll()
        {
            ushort ADDR_PASS = 0x012A;
            ushort[] data = new ushort[1] { 0x80F7 };
            modbusTransport.SendRequestAddr(ETH_BACKPACK_MODBUS_ADDR, MB_Functions.MB_WRITE_SINGLE_REGISTER, ADDR_PASS, 0x01, data);
            return true;
        }


        ////////////////////
        // общие функции с HeaderSettings 100,101,105,109,110         
        public virtual DevState GetDevState()
        {
            // A single read covers all three DevState fields: a double word at byte 0, a word at
            // byte 8 (register 0x124) and a word at byte 18 (register 0x129).
            ushort ADDR_SELF_DIAG_WORD = 0x120;
            byte[] resp = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, ADDR_SELF_DIAG_WORD, 10);
            // No reply, or fewer than ten bytes, gives null instead of a partly filled DevState.
            if (resp == null || resp.Length < 10)
                return null;
            return new DevState()
            {
                // интерпретация слова самодиагностики отличается для разных устройств. Переопределяется в производных классах
                SelfDiagWord = (uint)Convert.GetDWord(resp, 0),
                // последнее измерение нагрузки ядра. Отображается  с точностью до десятых долей процента
                CpuLoadPercent = Convert.GetWord(resp, 8),
                // 0. уровень доступа  0. Доступны уставки, которые могут быть изменены под управлением оператора
                AccessLevel = (int)Convert.GetWord(resp, 18),
            };
        }

        /// <summary>
        /// Writes Pass to register 0x012A on the default slave. It returns false when there is no
        /// reply or when the reply begins FF FF 80, and true for any other reply.
        /// </summary>
        public virtual bool SetAccess(UInt16 Pass)
        {
            ushort ADDR_PASS = 0x012A;
            ushort[] data = new ushort[1];
            data[0] = Pass;
            byte[] resp = modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, ADDR_PASS, 1, data);
            // The three-byte pattern is checked only when at least three bytes came back, so a
            // shorter reply counts as accepted.
            if (resp == null || (resp.Length >= 3 && resp[0] == 0xff && resp[1] == 0xff && resp[2] == 0x80))
                return false;
            return true;
        }
        #endregion
        #endregion

        /// <summary>
        /// Four raw registers starting at 0x210, read through ReadRegisters. The result is null
        /// unless all eight bytes arrive.
        /// </summary>
        public virtual ushort[] GetPowerQualityState()
        {
            return ReadRegisters(0x210, 4);
        }

        /// <summary>
        /// Probes a slave on any transport without a device instance, passing 500 and 3 as the last
        /// two SendRequestToPort arguments. If the read at 0x0100 fails or returns zero, it retries
        /// at 0xb100. A nonzero id there sets mmOffset to 0xb000; otherwise mmOffset stays 0.
        /// </summary>
        public static System.Nullable<ushort> GetId(ITransport _Transport, uint addrMb, out ushort mmOffset)
        {
            mmOffset = 0;
            System.Nullable<ushort> ret = default(System.Nullable<ushort>);
            Modbus m = new Modbus(_Transport);
            byte[] res = m.SendRequestToPort(ref _Transport, addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)MMBaseDevice.ADDR_ID_DEVICE, 1, null, 500, 3);
            // Both a missing reply and an all-zero id trigger the second probe.
            if (res == null || (res.Length > 1 && res[0] == 0 && res[1] == 0))
            {
                // res is overwritten here. A zero reply at 0x0100 followed by no reply at 0xb100
                // therefore yields null, not 0.
                res = m.SendRequestToPort(ref _Transport, addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)(0xb000 + MMBaseDevice.ADDR_ID_DEVICE), 1, null, 500, 3);
                if (res != null && res.Length > 1)
                {
                    if (res[0] != 0 || res[1] != 0)
                    {
                        mmOffset = 0xb000;
                    }
                }
            }

            // A zero reply from both probes still gives 0 here, with mmOffset left at 0.
            if (res != null)
            {
                ret = Convert.GetWord(res[0], res[1]);
            }

            return ret;
        }

        /// <summary>
        /// Single-register wrapper over ReadRegisters. It returns null when that read fails or has
        /// the wrong length.
        /// </summary>
        public System.Nullable<ushort> ReadRegister(ushort startAddr)
        {
            System.Nullable<ushort> ret = default(System.Nullable<ushort>);
            ushort[] uRet = ReadRegisters(startAddr, 1);
            if (uRet != null && uRet.Length == 1)
            {
                return uRet[0];
            }

            return ret;
        }

        /// <summary>
        /// Reads count holding registers in one request. The result is null unless the reply
        /// carries exactly two bytes per register, so a short or padded reply is rejected rather
        /// than partly decoded.
        /// </summary>
        public ushort[] ReadRegisters(ushort startAddr, ushort count)
        {
            ushort[] ret = null;
            byte[] buff = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, startAddr, count);
            // For example, a count of 3 needs exactly 6 bytes.
            if (buff != null && buff.Length == count * 2)
            {
                ret = new ushort[count];
                for (int i = 0; i < count; i++)
                {
                    // Bytes 2i and 2i+1 form word i, with the first byte of each pair passed to
                    // GetWord first.
                    ret[i] = Utility.Convert.GetWord(buff[2 * i], buff[2 * i + 1]);
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes all of regs in one write-multiple starting at addr. Success means a non-null
        /// reply. Passing a null regs throws at regs.Length before anything is sent.
        /// </summary>
        public bool WriteRegisters(ushort addr, ushort[] regs)
        {
            if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addr, regs.Length, regs) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each float occupies two registers. baseAddr is cast to ushort, so only values 0 to 65535
        /// address distinct registers.
        /// </summary>
        public float[] GetFloats(int baseAddr, int count)
        {
            // count floats need count * 2 registers. For example, 3 floats read 6 registers and
            // expect 12 bytes, decoded at byte offsets 0, 4 and 8.
            byte[] dat = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)baseAddr, count * 2);
            // Any other reply length, or no reply, returns null rather than a partial array.
            if (dat == null || dat.Length != count * 4)
                return null;
            float[] ret = new float[count];
            for (int i = 0; i < count; i++)
            {
                ret[i] = Convert.GetFloat(dat, i * 4);
            }
            return ret;
        }
    }
}
