/*
 * Keeps one Modbus client over a fixed list of seven memory-map device objects and one current
 * map, switched by device id through SelectMemMap, which resets the old map's transport when the
 * map changes. Probing builds a transport from a port name (a name with ':' is read as host:port,
 * and "BLE" yields no transport), connects it, reads the device id via MMBaseDevice.GetId and
 * selects the matching map. IsDefinitionDevice works on the shared SerialTransport field, so
 * OpenComPort or OpenEth must run before it and CloseComPort after. Ordinary requests go through
 * the current map's own transport, which SetHandlePort binds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using NLog;
using Modbus.MemoryMap;
using IrisTransport;
using Modbus.Utility;
using MemoryMapDevice = Modbus.MemoryMap.MemoryMapDevice;
using Convert = Modbus.Utility.Convert;


namespace Modbus.ModbusClientNS
{
    public class ModbusClient
    {
        /// <summary>
        /// Используемый при обмене в данный момент DeviceID.
        /// </summary>
        public DeviceId DeviceID
        {
            get { return current_DeviceID; }
        }

        /// <summary>
        /// Calls GetMemMap with no id, which keeps the current map, and returns its transport's
        /// text, or null when there is no map or no transport.
        /// </summary>
        public string current_ConnectionString
        {
            get
            {
                return GetMemMap()?.modbusTransport?.ToString();
            }
        }

        /// <summary>
        /// Filled only in the constructor. SelectMemMap picks from it by comparing each IdDevice
        /// with the numeric device id.
        /// </summary>
        ObservableCollection<MMBaseDevice> MMBaseDevices = new ObservableCollection<MMBaseDevice>();

        /// <summary>
        /// КЗ с которыми устанавливать связь запрещено
        /// </summary>
        List<string> portnamesBusy = new List<string>();
        /// <summary>
        /// Starts as UNKNOWN even though the constructor already picks the first map, so the first
        /// SelectMemMap with any other id runs the lookup.
        /// </summary>
        DeviceId current_DeviceID = DeviceId.UNKNOWN;
        /// <summary>
        /// Shared transport used by OpenComPort, OpenEth, IsDefinitionDevice and CloseComPort. It
        /// is separate from the transport held by the current memory map.
        /// </summary>
        ITransport SerialTransport;

        public ModbusClient()
        {
            MMBaseDevices.Add(new MemoryMapDevice.MMIris());
            MMBaseDevices.Add(new MemoryMapDevice.MMIrisNinja());
            MMBaseDevices.Add(new MemoryMapDevice.MMIrisDin());
            MMBaseDevices.Add(new MemoryMapDevice.MMIris120());
            MMBaseDevices.Add(new MemoryMapDevice.MMIrisBase());
            MMBaseDevices.Add(new MemoryMapDevice.MMIrisO2());
            MMBaseDevices.Add(new MemoryMapDevice.MMIrisSopt());

            // The first entry, MMIris, is the current map until a device id is selected, so
            // SendRequest and SetHandlePort have a map to work on from the start.
            MemoryMap_ = MMBaseDevices[0];
        }

        public void Dispose()
        {

        }

        /// <summary>
        /// Текущая карта памяти.
        /// </summary>
        MMBaseDevice MemoryMap_;

        /// <summary>
        /// When the id is unchanged, it only reports whether a map is current. Otherwise it chooses
        /// the map whose IdDevice equals the id. If none matches, the current map becomes null and
        /// the id is stored anyway, so a repeat call with the same id skips the lookup and keeps
        /// returning false.
        /// </summary>
        public bool SelectMemMap(DeviceId _id_device)
        {
            if (current_DeviceID != _id_device)
            {
                MMBaseDevice new_dev = MMBaseDevices.Where(x => x.IdDevice == (UInt32)_id_device).FirstOrDefault();
                if (MemoryMap_ != new_dev)
                {
                    // The outgoing map's transport is reset only when the map really changes, so
                    // it is released before another map takes over.
                    MemoryMap_?.modbusTransport?.ResetSerial();
                }
                MemoryMap_ = new_dev;
                current_DeviceID = _id_device;
            }
            return (MemoryMap_ != null);
        }

        /// <summary>
        /// UNKNOWN, the default, keeps the current map, and any other id switches to it first. The
        /// result is null when no map matches that id.
        /// </summary>
        public MMBaseDevice GetMemMap(DeviceId _id_device = DeviceId.UNKNOWN)
        {
            if (_id_device == DeviceId.UNKNOWN)
            {
                SelectMemMap(current_DeviceID);
            }
            else
            {
                SelectMemMap(_id_device);
            }
            return MemoryMap_;
        }

        /// <summary>
        /// Задает в МБ_0 дескриптор COM-порта и номер МБ
        /// </summary>
        /// <param name="portName">имя com-порта</param>
        /// <param name="addrMb">адрес модбас</param>
        /// <param name="baudrate">скорость</param>
        public void SetHandlePort(string portName, int addrMb, int baudrate, long mac = 0, int stopBit = 1, int parity = 0)
        {
            bool isConnect = false;
            // This local shadows the SerialTransport field, so the field is left unchanged and the
            // new transport ends up only in the current map.
            ITransport SerialTransport = null;
            // A name with a colon is read as host:port. For example, "host:502" gives host "host"
            // and port 502, and a port part that does not parse leaves port 0.
            if (portName.Contains(':'))
            {//Ethernet
                string ip = portName.Substring(0, portName.IndexOf(':'));
                string strPort = portName.Substring(portName.IndexOf(':') + 1);
                int port = 0;
                Int32.TryParse(strPort, out port);
                SerialTransport = new TcpTransport(ip, port);
                isConnect = SerialTransport.Connect();
                if (isConnect)
                    Modbus.Debug_WriteLine($"{SerialTransport.ToString()} Connect");
                else
                    Modbus.Debug_WriteLine($"{SerialTransport.ToString()} ERROR: Can't Connect!");
            }
            else if (!(portName == "BLE"))
            {
                // SerialPort rejects StopBits.None (0), so 0 is mapped to one stop bit. Parity is
                // cast straight to the Parity enum, where 0 is None.
                if (stopBit == 0) { stopBit = 1; }
                // 8 data bits and 500 ms read and write timeouts are fixed here.
                SerialTransport = new SerialTransport(new SerialPort(portName, baudrate, (Parity)parity, 8, (StopBits)stopBit)
                { WriteTimeout = 500, ReadTimeout = 500 });
                isConnect = SerialTransport.Connect();
            }

            // Only a connected transport is bound. For "BLE" (no transport is built) or a failed
            // connection, the current map keeps its previous transport.
            if (isConnect)
            {
                // addrMb is handed to the current map's transport together with the connection as
                // its Modbus device address.
                MemoryMap_.modbusTransport.SetSerial(SerialTransport, (UInt32)addrMb);
            }
        }


        /// <summary>
        /// КЗ с которыми устанавливать связь запрещено
        /// </summary>
        /// <param name="listBusy"></param>
        public void SetListBusyComPort(List<string> listBusy)
        {
            // The caller's list itself is kept, not a copy, so later changes to it affect which
            // ports FindComPort skips.
            portnamesBusy = listBusy;
        }

        public byte[] SendRequest(MB_Functions mB_Functions, UInt16 addrMM, int count, UInt16[] val = null)
        {
            // Goes through the current map's transport, so that map must already have a connected
            // transport bound, for example by SetHandlePort.
            return MemoryMap_.modbusTransport.SendRequest(mB_Functions, addrMM, count, val);
        }

        /// <summary>
        /// Поиск первого доступного прибора
        /// </summary>
        /// <param name="MbAddr">адрес МД</param>
        /// <returns></returns>
        public bool FindComPort(int MbAddr = 2)
        {
            // Ports are tried in the order GetPortNames returns them, all at 115200 baud, and the
            // first one that answers wins.
            var portNames = System.IO.Ports.SerialPort.GetPortNames();
            int baudrate = 115200;

            foreach (var portName in portNames)
            {
                try
                {
                    // Busy names are matched exactly, so a port listed through SetListBusyComPort
                    // is never opened here.
                    if ((portnamesBusy.Find(x => x == portName) != null))
                        continue;

                    // CheckDevice opens and then closes its own transport and selects the memory
                    // map. SetHandlePort then reopens the port with one stop bit and no parity and
                    // binds it to that map.
                    if (CheckDevice(portName, MbAddr, baudrate))
                    {
                        SetHandlePort(portName, MbAddr, baudrate);
                        return true;
                    }
                }
                catch (Exception)
                {

                }
            }

            // Reached when there are no ports or none answered. An exception on one port only
            // moves the loop on to the next.
            return false;
        }

        /// <summary>
        /// Builds a transport without connecting it: TCP for host:port names, serial with 8 data
        /// bits and 500 ms timeouts otherwise, and null for "BLE". Unlike SetHandlePort, it uses
        /// stopBit as given.
        /// </summary>
        public static ITransport GetTrasport(string portName, int baudrate, int stopBit, int parity, long mac = 0)
        {
            bool ble = portName == "BLE";

            ITransport SerialTransport = null;
            if (portName.Contains(':'))
            {//Ethernet
                string ip = portName.Substring(0, portName.IndexOf(':'));
                string strPort = portName.Substring(portName.IndexOf(':') + 1);
                int port = 0;
                Int32.TryParse(strPort, out port);
                SerialTransport = new TcpTransport(ip, port);
            }
            else if (!ble)
            {
                SerialTransport = new SerialTransport(new SerialPort(portName, baudrate, (Parity)parity, 8, (StopBits)stopBit)
                { WriteTimeout = 500, ReadTimeout = 500 });
            }
            return SerialTransport;
        }
        /// <summary>
        /// Проверка на наличие ИРИС на заданным com-порту
        /// </summary>
        /// <param name="portName">имя com-порта</param>
        /// <param name="addrMb">адрес ИРИС</param>
        /// <param name="baudrate">скорость</param>
        /// <returns>true или false</returns>
        public bool CheckDevice(string portName, int addrMb, int baudrate, int stopBit = 1, int parity = 0)
        {
            // For "BLE" nothing is probed and the device is reported present.
            bool ble = portName == "BLE";
            if (ble) return true;

            if (stopBit == 0) { stopBit = 1; }

            // A fresh transport is probed here, not the shared field or the current map's
            // transport.
            ITransport SerialTransport = GetTrasport(portName, baudrate, stopBit, parity,0);

            bool retVal = CheckDevice(addrMb, ref SerialTransport);

            //отключаемся
            try
            {
                // The probe transport is disconnected whether or not the device was found, and
                // errors while disconnecting are ignored. Only the selected map and its base
                // address remain afterwards.
                if (SerialTransport.IsConnected())
                {
                    Modbus.Debug_WriteLine($"{SerialTransport.ToString()} Disconnect");
                    SerialTransport?.Disconnect();
                }
            }
            catch (Exception)
            { }

            return retVal;
        }
        /// <summary>
        /// Connects the given transport, reads the device id and base address via
        /// MMBaseDevice.GetId, selects the matching map and stores the base address in its
        /// transport. The transport itself is not bound to the map and is left connected.
        /// </summary>
        public bool CheckDevice(int addrMb, ref ITransport serialTransport)
        {
            bool retVal = false;
            //подключаемся
            if (serialTransport.Connect())
            {
                Modbus.Debug_WriteLine($"{serialTransport.ToString()} Connect");
                UInt16 addrMB;
                UInt16? retIdDevice = MMBaseDevice.GetId(serialTransport, (UInt32)addrMb, out addrMB);
                // A null id gives false without touching the map. An id with no matching map
                // clears the current map and also gives false.
                if (retIdDevice != null && SelectMemMap((DeviceId)retIdDevice))
                {
                    MemoryMap_.modbusTransport.MmBaseAddr = addrMB;
                    retVal = true;
                }
            }
            else
            {
                Modbus.Debug_WriteLine($"{serialTransport.ToString()} Can't Connect!");
            }

            return retVal;
        }

        /// <summary>
        /// Опрашивает конкретный прибор на com-порту и возвращает Обьект с входными узалениями
        /// </summary>
        /// <param name="portName">имя com-порта</param>
        /// <param name="addrMb">адрес ИРИС</param>
        /// <param name="baudrate">скорость</param>
        /// <returns>Обьект DeviceData или null, если не найдено</returns>
        public DevData CheckDeviceAndGetDataBluetooth(string portName, int addrMb, int baudrate, int stopBit = 1, int parity = 0, 
                int timeoutMs = 1000)
        {
            // Same probe as CheckDeviceAndGetData, but the default reply timeout is 1000 ms
            // instead of 250 ms.
            return CheckDeviceAndGetDataCommon(true, portName, addrMb, baudrate, stopBit, parity, timeoutMs);
        }

        public DevData CheckDeviceAndGetData(string portName, int addrMb, int baudrate, int stopBit = 1, int parity = 0, int timeoutMs = 250)
        {
            return CheckDeviceAndGetDataCommon(false, portName, addrMb, baudrate, stopBit, parity, timeoutMs);
        }

        public DevData CheckDeviceAndGetDataCommon(bool IsFindBluetooth, string portName, int addrMb, int baudrate, 
                int stopBit = 1, int parity = 0, int timeoutMs = 250)
        {
            DevData retVal = null;

            // The current map's transport is reset first and followed by a 20 ms pause before the
            // port is opened through the shared field.
            MemoryMap_?.modbusTransport?.ResetSerial();
            Thread.Sleep(20);

            if (stopBit == 0) { stopBit = 1; }
            // OpenComPort fails for "BLE" (no transport) or for a port that cannot connect, and
            // the result is then null.
            if (OpenComPort(portName, baudrate, stopBit, parity))
            {
                int currentAddrMb = addrMb;

                retVal = IsDefinitionDevice(currentAddrMb, portName, baudrate, stopBit, parity, timeoutMs);

                // The shared transport is closed and cleared after identification, whatever the
                // result.
                CloseComPort();
            }

            return retVal;
        }

      /// <summary>
      /// Опрашивает конкретный прибор по Ethernetу и возвращает Обьект с входными уставками
      /// </summary>
      /// <param name="strIp">IP</param>
      /// <param name="port">порт</param>
      /// <returns>Обьект DeviceData или null, если не найдено</returns>
      public DevData CheckDeviceAndGetDataEth(string strIp, int port)
        {
            DevData retVal = null;

            if (OpenEth(strIp, port))
            {
                // Modbus address 1 is used over TCP. The 115200 baud and the "ip:port" name are
                // only recorded in the returned DevData, with the default stop bit 1 and parity 0.
                int currentAddrMb = 1;
                int baudrate = 115200;
                string portName = $"{strIp}:{port}";

                retVal = IsDefinitionDevice(currentAddrMb, portName, baudrate);
                CloseEth();
            }

            return retVal;
        }

        /// <summary>
        /// Открывает указанный COM-порт
        /// </summary>
        /// <param name="portName">имя com-порта</param>
        /// <param name="baudrate">скорость</param>
        /// <returns>bool открыт или нет</returns>
        public bool OpenComPort(string portName, int baudrate, int stopBit = 1, int parity = 0)
        {
            // The transport stays in the shared field even when Connect fails, until CloseComPort
            // clears it.
            SerialTransport = GetTrasport(portName, baudrate, stopBit, parity);

            if (SerialTransport != null && SerialTransport.Connect()) { return true; }
            return false;
        }
        /// <summary>
        /// Закрытие порта
        /// </summary>
        public void CloseComPort()
        {
            try
            {
                // Only a connected transport is disconnected. Exceptions are swallowed, and the
                // field is set to null in every case.
                if ((SerialTransport != null) && SerialTransport.IsConnected())
                {
                    SerialTransport?.Disconnect();
                    Modbus.Debug_WriteLine($"{SerialTransport.ToString()} Close");
                }
            }
            catch (Exception)
            { }
            SerialTransport = null;
        }

        /// <summary>
        /// Идентификация подключенного прибора
        /// </summary>
        /// <param name="addrMb">адрес ИРИС</param>
        /// <param name="portName">имя com-порта</param>
        /// <param name="baudrate">скорость</param>
        /// <param name="timeoutMs">таймаут</param>
        /// <returns>Обьект DeviceData или null, если не найдено</returns>
        public DevData IsDefinitionDevice(int addrMb, string portName, int baudrate, int stopBit = 1, int parity = 0, int timeoutMs = 250)
        {
            DevData retData = null;

            UInt16 addrMB;
            // Reads from the shared SerialTransport field, so OpenComPort or OpenEth must have run
            // first. GetId also returns the map base address in addrMB, and an id of 0 is treated
            // like no answer.
            uint? retVal = (uint?)MMBaseDevice.GetId(SerialTransport, (UInt32)addrMb,out addrMB);
            if (retVal != null && retVal != 0 && SelectMemMap((DeviceId)retVal))
            {
                // The current map is switched and its base address set before any registers are
                // read, so both stay changed even when the method later returns null.
                MemoryMap_.modbusTransport.MmBaseAddr = addrMB;
                if (retVal == (uint)MemoryMapId.MB_ID_IRIS)
                {//ИРИС_МИ
                    // Reads 0x40 holding registers starting at 0x100, with up to 3 tries, each
                    // waiting timeoutMs for a reply. A null result means no valid reply, and
                    // identification ends with null.
                    byte[] btReg = MemoryMap_.modbusTransport.SendRequestToPort(ref SerialTransport, (UInt32)addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, 0x100, 0x040, timeWaitResponse_ms: timeoutMs, CountTry: 3);

                    if (btReg == null)
                    {
                        return null;
                    }

                    //влйствие смены способа пересылки данных по МБ в адресное пространство перемножителя 
                    //добавится 2 байта пустышек
                    retData = new DevData(DeviceId.IRIS);
                    retData.Id = (uint)retVal;
                    retData.Name = "ИРИС-МИ";
                    retData.Baudrate = baudrate;
                    retData.AddrMb = addrMb;
                    retData.PortName = portName;
                    retData.Parity = parity;
                    retData.StopBit = stopBit;
                    // The serial number is the double word at byte offset 2 of the register reply.
                    retData.SerialNum = Convert.GetDWord(btReg, 2);
                    // GetFastSettings returns the device's settings as an int array. For each
                    // DevData slot i, the IvaUst.FastSettings table gives the array position to
                    // copy, so the table needs at least FastSettings.Length entries.
                    int[] fastSetting = MemoryMap_.GetFastSettings(ref SerialTransport, (UInt32)addrMb);
                    for (int i = 0; i < retData.FastSettings.Length; i++)
                    {
                        retData.FastSettings[i] = fastSetting[(int)MemoryMapDevice.IvaUst.FastSettings[i]];
                    }
                } //retVal
                else if (retVal == (uint)MemoryMapId.MB_ID_NINJA)
                {//ИРИС_О
                    // Same register read as the ИРИС-МИ branch. Only the device id, the name and
                    // the settings mapping differ.
                    byte[] btReg = MemoryMap_.modbusTransport.SendRequestToPort(ref SerialTransport, (UInt32)addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, 0x100, 0x040, timeWaitResponse_ms: timeoutMs, CountTry: 3);

                    if (btReg == null)
                    {
                        return null;
                    }

                    retData = new DevData(DeviceId.IRIS_NINJA);
                    retData.Id = (uint)retVal;
                    retData.Name = "ИРИС-О";
                    retData.Baudrate = baudrate;
                    retData.AddrMb = addrMb;
                    retData.PortName = portName;
                    retData.Parity = parity;
                    retData.StopBit = stopBit;
                    retData.SerialNum = Convert.GetDWord(btReg, 2);
                    int[] fastSetting = MemoryMap_.GetFastSettings(ref SerialTransport, (UInt32)addrMb);
                    for (int i = 0; i < retData.FastSettings.Length; i++)
                    {
                        // Here the settings are copied position for position: slot i takes array
                        // element i.
                        retData.FastSettings[i] = fastSetting[(int)i];
                    }
                }
                else if (retVal == (uint)MemoryMapId.MB_ID_IRIS_DIN)
                {//ИРИС-DIN
                    byte[] btReg = MemoryMap_.modbusTransport.SendRequestToPort(ref SerialTransport, (UInt32)addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, 0x100, 0x040, timeWaitResponse_ms: timeoutMs, CountTry: 3);

                    if (btReg == null)
                    {
                        return null;
                    }

                    retData = new DevData(DeviceId.IRIS_DIN);
                    retData.Id = (uint)retVal;
                    retData.Name = "ИРИС-DIN";
                    retData.Baudrate = baudrate;
                    retData.AddrMb = addrMb;
                    retData.PortName = portName;
                    retData.Parity = parity;
                    retData.StopBit = stopBit;
                    retData.SerialNum = Convert.GetDWord(btReg, 2);
                    int[] fastSetting = MemoryMap_.GetFastSettings(ref SerialTransport, (UInt32)addrMb);
                    for (int i = 0; i < retData.FastSettings.Length; i++)
                    {
                        // Array positions come from the IrisDinUst.FastSettings table.
                        retData.FastSettings[i] = fastSetting[(int)MemoryMapDevice.IrisDinUst.FastSettings[i]];
                    }
                }
                else if (retVal == (uint)MemoryMapId.MB_ID_IRIS120)
                {//ИРИС-120
                    byte[] btReg = MemoryMap_.modbusTransport.SendRequestToPort(ref SerialTransport, (UInt32)addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, 0x100, 0x040, timeWaitResponse_ms: timeoutMs, CountTry: 3);

                    if (btReg == null)
                    {
                        return null;
                    }

                    retData = new DevData(DeviceId.IRIS_120);
                    retData.Id = (uint)retVal;
                    retData.Name = "ИРИС-120";
                    retData.Baudrate = baudrate;
                    retData.AddrMb = addrMb;
                    retData.PortName = portName;
                    retData.Parity = parity;
                    retData.StopBit = stopBit;
                    retData.SerialNum = Convert.GetDWord(btReg, 2);
                    int[] fastSetting = MemoryMap_.GetFastSettings(ref SerialTransport, (UInt32)addrMb);
                    for (int i = 0; i < retData.FastSettings.Length; i++)
                    {
                        // Array positions come from the Iris120Ust.FastSettings table.
                        retData.FastSettings[i] = fastSetting[(int)MemoryMapDevice.Iris120Ust.FastSettings[i]];
                    }
                }
                else if (retVal == (uint)MemoryMapId.MB_ID_IRIS_BASE)
                {//ИРИС-96
                    byte[] btReg = MemoryMap_.modbusTransport.SendRequestToPort(ref SerialTransport, (UInt32)addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, 0x100, 0x040, timeWaitResponse_ms: timeoutMs, CountTry: 3);

                    if (btReg == null)
                    {
                        return null;
                    }

                    retData = new DevData(DeviceId.IRIS_BASE);
                    retData.Id = (uint)retVal;
                    retData.Name = "ИРИС-96";
                    retData.Baudrate = baudrate;
                    retData.AddrMb = addrMb;
                    retData.PortName = portName;
                    retData.Parity = parity;
                    retData.StopBit = stopBit;
                    retData.SerialNum = Convert.GetDWord(btReg, 2);
                    int[] fastSetting = MemoryMap_.GetFastSettings(ref SerialTransport, (UInt32)addrMb);
                    for (int i = 0; i < retData.FastSettings.Length; i++)
                    {
                        // Array positions come from the IrisBaseUst.FastSettings table.
                        retData.FastSettings[i] = fastSetting[(int)MemoryMapDevice.IrisBaseUst.FastSettings[i]];
                    }
                }
                else if (retVal == (uint)MemoryMapId.MB_ID_IRIS_O2)
                {//ИРИС-О2              
                    byte[] btReg = MemoryMap_.modbusTransport.SendRequestToPort(ref SerialTransport, (UInt32)addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, 0x100, 0x040, timeWaitResponse_ms: timeoutMs, CountTry: 3);

                    if (btReg == null)
                    {
                        return null;
                    }

                    retData = new DevData(DeviceId.IRIS_O2);
                    retData.Id = (uint)retVal;
                    retData.Name = "ИРИС-О2";
                    retData.Baudrate = baudrate;
                    retData.AddrMb = addrMb;
                    retData.PortName = portName;
                    retData.Parity = parity;
                    retData.StopBit = stopBit;
                    retData.SerialNum = Convert.GetDWord(btReg, 2);
                    int[] fastSetting = MemoryMap_.GetFastSettings(ref SerialTransport, (UInt32)addrMb);
                    for (int i = 0; i < retData.FastSettings.Length; i++)
                    {
                        // As in the ИРИС-О branch, slot i takes array element i directly.
                        retData.FastSettings[i] = fastSetting[(int)i];
                    }
                }
                else if (retVal == (uint)MemoryMapId.MB_ID_IRIS_SOPT)
                {//ИРИС-СОПТ              
                    byte[] btReg = MemoryMap_.modbusTransport.SendRequestToPort(ref SerialTransport, (UInt32)addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, 0x100, 0x040, timeWaitResponse_ms: timeoutMs, CountTry: 3);

                    if (btReg == null)
                    {
                        return null;
                    }

                    retData = new DevData(DeviceId.IRIS_SOPT);
                    retData.Id = (uint)retVal;
                    retData.Name = "ИРИС-СОПТ";
                    retData.Baudrate = baudrate;
                    retData.AddrMb = addrMb;
                    retData.PortName = portName;
                    retData.Parity = parity;
                    retData.StopBit = stopBit;
                    retData.SerialNum = Convert.GetDWord(btReg, 2);
                    int[] fastSetting = MemoryMap_.GetFastSettings(ref SerialTransport, (UInt32)addrMb);
                    for (int i = 0; i < retData.FastSettings.Length; i++)
                    {
                        // Array positions come from the IrisSoptUst.FastSettings table.
                        retData.FastSettings[i] = fastSetting[(int)MemoryMapDevice.IrisSoptUst.FastSettings[i]];
                    }
                }
            }

            // Still null when no id came back, no map matched, or the id matched none of the
            // branches above.
            return retData;
        }

        /// <summary>
        /// Only builds a TCP transport. Connecting is left to OpenEth.
        /// </summary>
        public static ITransport GetTrasport(string ipStr, int tcpPort)
        {
            ITransport SerialTransport = new TcpTransport(ipStr, tcpPort);
            return SerialTransport;
        }

        public bool OpenEth(string ipStr, int tcpPort)
        {
            SerialTransport = GetTrasport(ipStr, tcpPort);
            // The transport is stored in the shared field before connecting, so it stays set after
            // a failed Connect until CloseEth clears it.
            if (SerialTransport.Connect())
            {
                Modbus.Debug_WriteLine($"{SerialTransport.ToString()} Open");
                return true;
            }
            return false;
        }

        public void CloseEth()
        {
            // Reuses CloseComPort, which handles any transport in the shared field and clears it.
            CloseComPort();
        }

        delegate byte[] SendRequestThread(MB_Functions mB_Functions, UInt16 addrMM, int count, UInt16[] val);

    }
}
