/*
 * Implements a Modbus master that builds RTU frames (address, function, payload, then a CRC16 with
 * the low byte first) and exchanges them over an ITransport. The transport is either a serial line
 * or an Ethernet link; for Ethernet the same frame loses its CRC and gains a 6-byte Modbus TCP
 * header. The public SendRequest* wrappers choose a device address, timeout and retry count. They
 * then call SendRequestToPort, which handles standard register functions and splits the request
 * into chunks of up to 117 registers, or SendRequestToPort_fun65, which handles user function 65
 * and multi-part buffer reads. An AutoResetEvent serializes exchanges on the shared transport.
 * Request builders write MbCount, the expected reply length, which the receive loops then read, so
 * building and receiving must happen inside the same locked exchange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO.Ports;
using Modbus.Utility;
using System.Diagnostics;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using NLog;
using IrisTransport;


namespace Modbus
{
    public class Modbus
    {
        /// <summary>
        /// One NLog logger shared by every instance; Debug_WriteLine writes to it at Info level.
        /// </summary>
        private static readonly NLog.Logger Logger = LogManager.GetCurrentClassLogger();

        #region Поля
        /// <summary>
        /// Added to every register address in SendRequestToPort before framing, so callers there
        /// pass addresses relative to this base. For example, a base of 0x1000 and register 5 put
        /// 0x1005 in the frame. The sum is cast to ushort and wraps past 0xFFFF. The function 65
        /// path does not use it.
        /// </summary>
        public ushort MmBaseAddr = 0;

        /// <summary>
        /// Most frame dumps and error messages check this flag before logging, and checkResponse
        /// honours it too; Debug_WriteLine itself does not check it.
        /// </summary>
        public bool is_log_enabled = true;

        /// <summary>
        /// Size of the Modbus TCP prefix built here: transaction id (2 bytes), protocol id (2
        /// bytes) and length (2 bytes). The unit id that follows is the RTU frame's first byte, the
        /// device address.
        /// </summary>
        private const int MB_TCP_HEADER_LEN = 6;
        /// <summary>
        /// The two trailing CRC bytes of an RTU frame. The Ethernet paths strip them when
        /// converting to TCP, and add them back when comparing a received length against MbCount.
        /// </summary>
        private const int CRC16_LEN = 2;

        /// <summary>
        /// Statistics counters. counterSend grows after each write, counterSucc after each accepted
        /// reply, and counterErr on timeouts, read exceptions, bad lengths or a lost connection.
        /// They are public and are never reset in this class.
        /// </summary>
        public uint counterSend;
        public uint counterSucc;
        public uint counterErr;

        /// <summary>
        /// Transport used by every wrapper method; it is passed by ref into the send routines, and
        /// may be null until a constructor or SetSerial supplies one.
        /// </summary>
        private IrisTransport.ITransport SerialPortActive_;
        public IrisTransport.ITransport SerialPortActive { get { return SerialPortActive_; } }

        /// <summary>
        /// Set by GenerateRequest to the function of the request just built, together with
        /// AddrMMReq.
        /// </summary>
        private MB_Functions MbFuncReq; //запроса

        /// <summary>
        /// Expected reply length in bytes, CRC included, written by the request builders and read
        /// by the receive loops. For example, reading 10 holding registers gives 10*2+5 = 25:
        /// address, function, byte count, 20 data bytes and 2 CRC bytes. A multiple-register write
        /// expects 8 bytes and a single-register write 7. Function 65 starts at 255, and the serial
        /// receive loop replaces it once the reply header arrives.
        /// </summary>
        private int MbCount;           //длина ответа(считаем по запросу)
        private ushort AddrMMReq;      //регистр запроса  
        /// <summary>
        /// Device address used by SendRequest, SendRequest2 and SendRequest_fun65. Only its low
        /// byte reaches the frame, because the builders cast it to byte.
        /// </summary>
        private uint AddrMb_;            //адрес в сетиMb

        /// <summary>
        /// Incremented before each Modbus TCP send and echoed in the reply, which must carry the
        /// same value. As a ushort it wraps from 65535 back to 0.
        /// </summary>
        private ushort MbTcpTransactionId = 0; //transaction id для ModbusTCP

        /// <summary>
        /// Starts signalled, so it acts as a non-reentrant lock: WaitOne takes it and Set releases
        /// it. Unlike a monitor, any thread may release it, which ReleaseMutex and ResetSerial rely
        /// on. A method that holds it must never call another method that waits on it; this is why
        /// the function 65 buffer loop calls the WithOutMutex variant recursively.
        /// </summary>
        private AutoResetEvent MutexIOMb_ = new AutoResetEvent(true);

        /// <summary>
        /// Static, so every instance shares one value. Each constructor rereads the registry, so
        /// the most recently created instance sets it for all of them. It is added to response
        /// timeouts in several places.
        /// </summary>
        static private int AdditionalTimeoutMs = 0;

        #endregion

        /// <summary>
        /// Signals the event from outside an exchange so that a thread blocked in WaitOne can
        /// continue. After Dispose, Set throws ObjectDisposedException, which is swallowed here.
        /// </summary>
        public void ReleaseMutex()
        {
            if (MutexIOMb_ != null)
            {
                try
                {
                    MutexIOMb_.Set();
                }
                catch { /*уже может был выполнен Dispose*/  }
            }
        }


        #region Свойства

        /// <summary>
        /// Read-only view of the device address; SetAddrMb and SetSerial are the only ways to
        /// change it after construction.
        /// </summary>
        public uint AddrMb
        { get { return AddrMb_; } }

        public void SetAddrMb(uint val)
        { AddrMb_ = val; }

        /// <summary>
        /// Reads the AdditionalTimeout value from the current user's registry hive under the
        /// subkeys shown. A missing subkey makes OpenSubKey return null, and the chained call then
        /// throws. That exception, or a value that is not an int, is caught and yields 0. A missing
        /// value also yields 0.
        /// </summary>
        private static int GetAdditionalTimeoutReg()
        {
            try
            {
                object val = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("MT").OpenSubKey("KIWI").GetValue("AdditionalTimeout");
                if (val == null) return 0;
                return (int)val;
            }
            catch
            {
                return 0;
            }
        }

        #endregion

        #region Конструкторы
        /// <summary>
        /// Leaves the transport null. GetTransportType then reports serial, and every send path
        /// returns null until SetSerial supplies a transport.
        /// </summary>
        public Modbus()
        {
            AdditionalTimeoutMs = GetAdditionalTimeoutReg();
        }

        /// <summary>
        /// With no transport set, it reports TYPE_SERIAL as the default instead of failing.
        /// </summary>
        public TransportType GetTransportType()
        {
            if (SerialPortActive_ == null) return TransportType.TYPE_SERIAL;
            return SerialPortActive_.Type;
        }

        /// <summary>
        /// Конструктор класса  
        /// </summary>
        /// <param name="serialPortActive">Ссылка на последовательный порт</param>
        public Modbus(ITransport serialPortActive)
        {
            // A null argument is ignored, so the transport stays null.
            if (serialPortActive != null)
            {
                SerialPortActive_ = serialPortActive;

            }

            AdditionalTimeoutMs = GetAdditionalTimeoutReg();

        }

        /// <summary>
        /// Инициализирует новый экземпляр класса Modbus.  
        /// </summary>
        /// <param name="serialPortActive">Ссылка на последовательный порт</param>
        /// <param name="addrMb">Адрес устройства на последовательном порту </param>
        public Modbus(ITransport serialPortActive, uint addrMb)
            : this(serialPortActive)
        {
            // The chained constructor has already read the registry; reading it again here gives
            // the same result.
            AddrMb_ = addrMb;
            AdditionalTimeoutMs = GetAdditionalTimeoutReg();
        }
        #endregion

        #region Обслуживание

        /// <summary>
        ///  Проверка соединения SerialPortActive ТипModbusTCP
        /// </summary>
        public bool IsTransportType_Eth()
        {
            // True only when a transport exists and reports TYPE_ETH; a null transport counts as
            // not Ethernet.
            if ((SerialPortActive_ != null) && (SerialPortActive_.Type == TransportType.TYPE_ETH))
                return true;
            return false;
        }

        /// <summary>
        /// Calls through the property with no null check, so a transport must already be set or a
        /// NullReferenceException follows.
        /// </summary>
        public void Disconnect()
        {
            SerialPortActive.Disconnect();
        }
        public string GetSerialPortName()
        {
            // Direct cast: for an Ethernet or any other non-serial transport it throws
            // InvalidCastException.
            var serialTransport = (SerialTransport)SerialPortActive_;
            return serialTransport.serialPort.PortName;
        }

        public System.IO.Ports.SerialPort GetSetialPort()
        {
            // Same direct cast as GetSerialPortName; it returns the underlying SerialPort object
            // itself, so callers share it with this instance.
            SerialTransport serialPort = (SerialTransport)SerialPortActive_;
            return serialPort.serialPort;
        }
        /// <summary>      
        /// Установка последовательного порта      
        /// </summary>     
        /// <param name="serialPortActive">Ссылка на последовательный порт</param>       
        /// <param name="addrMb">Адрес устройства на последовательном порту</param>      
        public void SetSerial(ITransport serialPortActive, uint addrMb)
        {
            // A null transport is ignored entirely, and in that case the address is not updated
            // either.
            if (serialPortActive != null)
            {
                SerialPortActive_ = serialPortActive;

                this.AddrMb_ = addrMb;
            }

        }

        /// <summary>
        /// Функции выдачи отладочных сообщений 
        /// </summary>
        private static int __LINE__([CallerLineNumber]int lineNumber = 0)
        { return lineNumber; }

        /// <summary>
        /// The compiler fills in the caller's source path because of CallerFilePath.
        /// </summary>
        private static string __FILE__([CallerFilePath]string fileName = "")
        { return fileName; }

        /// <summary>
        /// CallerMemberName makes __FUNC__() return the name of the calling method, which prefixes
        /// the log lines in the send routines.
        /// </summary>
        private static string __FUNC__([CallerMemberName]string funcName = "")
        { return funcName; }

        /// <summary>
        /// Local wall-clock time with milliseconds, in 24-hour format.
        /// </summary>
        private static string __TIME__()
        { return DateTime.Now.ToString("HH:mm:ss.fff"); }

        /// <summary>
        /// Logs unconditionally at Info level; callers test is_log_enabled themselves where they
        /// want the output gated.
        /// </summary>
        public static void Debug_WriteLine(string str)
        {
            Logger.Info(str);
        }



        /// <summary>
        /// функция сброса последовательного порта.
        /// </summary>
        public void ResetSerial()
        {
            // Logs the transport text (empty when there is none) followed by this method's name.
            if (is_log_enabled) Debug_WriteLine((SerialPortActive_?.ToString() ?? "")+ " " + __FUNC__());

            if (MutexIOMb_ != null)
            {
                try
                {
                    // Releases the exchange lock before disconnecting. A thread waiting in WaitOne
                    // can then proceed, find the transport disconnected and return, instead of
                    // staying blocked.
                    MutexIOMb_.Set();
                }
                catch { /*уже может был выполнен Dispose*/  }
            }
            SerialPortActive_?.Disconnect();
        }
        /// <summary>
        /// проверка соединения
        /// </summary>
        /// <returns>true - соединение установлено</returns>
        public bool SerialIsOpen()
        {
            // A null transport counts as not connected.
            if (SerialPortActive_?.IsConnected() ?? false)
            { 

                return true;
            }
            return false;
        }
        /// <summary>
        /// освобождение мьютекса
        /// </summary>
        public void Dispose()
        {
            // After this, ReleaseMutex and ResetSerial swallow the disposed-object error, but the
            // WaitOne calls in the send paths would throw.
            MutexIOMb_.Dispose();

        }

        /// <summary>
        /// метод осуществляет открытие порта,
        /// инициализация с заданными параметрами обмена
        /// </summary>
        /// <param name="serialPort">COM-порт </param>
        /// <param name="portName">имя порта</param>
        /// <param name="addrMb">адрес устройства на последовательном порту</param>
        /// <param name="baudrate">скорость обмена</param>
        /// <returns>true если порт открылся успешно</returns>
        public bool OpenComPort(ref SerialPort serialPort, string portName, int addrMb, int baudrate)
        {
            // Opens the SerialPort exactly as the caller configured it. Any exception, such as a
            // busy or missing port, becomes false. The port name appears only in the log line.
            if (is_log_enabled) Debug_WriteLine(serialPort.ToString() + " " + __FUNC__() + ": " + portName);

            try
            {
                serialPort.Open();
                if (serialPort.IsOpen)
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        #endregion

        #region Функции



        /// <summary>
        /// адаптация пачки для функции 65
        /// </summary>
        /// <param name="addrMb">Адрес устройства в полевой шине.</param>
        /// <param name="mB_Functions">Функция Modbus на выполнение.</param>
        /// <param name="addrMM">Адрес отправляемого модуля.</param>
        /// <param name="count">Количество регистров.</param>
        /// <param name="val">Значение регистра.</param>
        /// <returns>массив</returns>


        private byte[] GenerateRequest_Fun65(uint addrMb, MB_Functions mB_Functions, ushort addrMM, int count, byte[] val)
        {
            // Frame layout: [address][function][low byte of addrMM][0][count][count payload
            // bytes][CRC low][CRC high], 7 + count bytes in total. For example, count 5 gives a
            // 12-byte frame. Callers pass a subfunction code as addrMM. val must hold at least
            // count bytes; null works only when count is 0, because the copy loop then never runs.
            byte[] buf = new byte[7 + count];
            int i = 0;
            buf[i++] = (byte)addrMb;
            buf[i++] = (byte)mB_Functions;
            // Placeholder length. The serial receive loop overwrites it from the reply header, and
            // the Ethernet path ignores it because it reads the length from the TCP header.
            MbCount = 255;
            buf[i++] = (byte)((addrMM) & 0xFF);
            buf[i++] = 0;
            buf[i++] = (byte)count;

            for (int j = 0; j < count; j++)
            {
                buf[i++] = val[j];
            }

            ushort crc; /* Расчёт контрольной суммы.*/
            // CRC16 covers every byte written so far and is stored low byte first, as RTU framing
            // requires.
            crc = Crc.crc16(buf, (uint)i);
            buf[i++] = (byte)(crc & 0xFF);
            buf[i++] = (byte)((crc & 0xFF00) >> 8);

            return buf;
        }

        /// <summary>
        /// адаптация пачки
        /// </summary>
        /// <param name="addrMb">Адрес устройства в полевой шине.</param>
        /// <param name="mB_Functions">Функция Modbus на выполнение.</param>
        /// <param name="addrMM">Адрес отправляемого модуля.</param>
        /// <param name="count">Количество регистров.</param>
        /// <param name="val">Значение регистра.</param>
        /// <returns>массив</returns>
        private byte[] GenerateRequest(uint addrMb, MB_Functions mB_Functions, ushort addrMM, int count, ushort[] val = null)
        {

            // Base size of 8 bytes: address, function, a 4-byte field and CRC. A multiple-register
            // write adds one byte-count byte plus 2 bytes per register. For example, writing 3
            // registers gives 8 + 7 = 15 bytes: address, function, start (2), quantity (2), byte
            // count, 6 data bytes and CRC (2).
            byte[] buf = new byte[8 + ((mB_Functions == MB_Functions.MB_WRITE_MULTIPLE_REGISTERS) ? (count * 2 + 1) : 0)];
            try
            {


                // Expected reply sizes: a read returns 2 bytes per register plus 5 bytes of
                // overhead. The two write functions override that with the fixed echo lengths
                // below.
                MbCount = count * 2 + 5;
                if (mB_Functions == MB_Functions.MB_WRITE_MULTIPLE_REGISTERS) MbCount = 8;

                if (mB_Functions == MB_Functions.MB_WRITE_SINGLE_REGISTER) MbCount = 7;

                MbFuncReq = mB_Functions;
                AddrMMReq = addrMM;


                int i = 0;
                buf[i++] = (byte)addrMb;
                buf[i++] = (byte)mB_Functions;
                switch (mB_Functions)
                {
                    case MB_Functions.MB_WRITE_SINGLE_REGISTER:
                        // When val is null, nothing follows the function code. The CRC is then
                        // computed over 2 bytes and written at offsets 2 and 3, and the remaining
                        // buffer bytes stay zero.
                        if (val != null)
                        {
                            buf[i++] = (byte)((addrMM & 0xFF00) >> 8);
                            buf[i++] = (byte)((addrMM) & 0xFF);
                            buf[i++] = (byte)((val[0] & 0xFF00) >> 8);
                            buf[i++] = (byte)((val[0]) & 0xFF);
                        }
                        break;
                    case MB_Functions.MB_WRITE_MULTIPLE_REGISTERS:
                        if (val != null)
                        {
                            buf[i++] = (byte)((addrMM & 0xFF00) >> 8);
                            buf[i++] = (byte)((addrMM) & 0xFF);
                            buf[i++] = (byte)((count & 0xFF00) >> 8);
                            buf[i++] = (byte)((count) & 0xFF);
                            // The byte count is stored in one byte. With the 117-register chunks
                            // from SendRequestToPort it is at most 234, so it fits.
                            buf[i++] = (byte)(count * 2);
                            for (int j = 0; j < count; j++)
                            {
                                buf[i++] = (byte)((val[j] & 0xFF00) >> 8);
                                buf[i++] = (byte)((val[j]) & 0xFF);
                            }
                        }
                        break;
                    case MB_Functions.MB_READ_HOLDING_REGISTERS:
                        // Start address and register quantity, each big-endian: high byte first.
                        buf[i++] = (byte)(((addrMM) & 0xFF00) >> 8);
                        buf[i++] = (byte)((addrMM) & 0xFF);
                        buf[i++] = (byte)(((count) & 0xFF00) >> 8);
                        buf[i++] = (byte)((count) & 0xFF);
                        break;
                    // For these functions only the address and function code are written. The CRC
                    // lands at offsets 2 and 3, and the rest of the 8-byte buffer stays zero.
                    case MB_Functions.MB_READ_COILS:
                        break;
                    case MB_Functions.MB_READ_DISCRETE_INPUTS:
                        break;
                    case MB_Functions.MB_READ_INPUT_REGISTERS:
                        break;
                    case MB_Functions.MB_WRITE_SINGLE_COIL:
                        break;
                    default:
                        break;
                }
                ushort crc; /* Расчёт контрольной суммы.*/
                crc = Crc.crc16(buf, (uint)i);
                buf[i++] = (byte)(crc & 0xFF);
                buf[i++] = (byte)((crc & 0xFF00) >> 8);
            }
            catch { };
            // Any exception inside the try, such as val holding fewer than count entries, is
            // swallowed, and the partly filled buffer is returned as is.
            return buf;
        }

        /// <summary>
        /// запрос функция65 - универсальный обмен 
        /// </summary>
        /// <param name="serial">COM-порт</param>
        /// <param name="addrMb">Адрес устройства в полевой шине.</param>
        /// <param name="mB_Functions">Функция Modbus на выполнение.</param>
        /// <param name="addrMM">Адрес отправляемого модуля.</param>
        /// <param name="count">Количество регистров.</param>
        /// <param name="val">Значение регистра.</param>
        /// <param name="timeWaitResponse_ms">Время ожидания ответа.</param>
        /// <param name="CountTry">Количсетвованиий попыток </param>
        /// <returns></returns>


        private byte[] SendRequestToPort_fun65WithOutMutex(ref ITransport serial, uint addrMb, MB_Functions mB_Functions,
            ushort addrMM, int count, byte[] val = null, int timeWaitResponse_ms = 1000, int CountTry = 3)
        {
            // The caller must already hold the exchange lock; SendRequestToPort_fun65 takes it,
            // and the buffer loop below recurses into this variant for that reason. Ethernet is
            // handed off immediately. On serial lines at 28800 baud or slower the wait is doubled,
            // for example 1000 ms becomes 2000 ms at 19200 baud. AdditionalTimeoutMs is not added
            // here; SendRequest_fun65 adds it beforehand.
            if (serial == null) return null;
            if (serial.Type == TransportType.TYPE_ETH)
                return SendRequestToPort_fun65WithOutMutexEth(ref serial, addrMb, mB_Functions, addrMM, count, val, timeWaitResponse_ms, CountTry);
            if ((serial.Type == TransportType.TYPE_SERIAL) && (((SerialTransport)serial).serialPort.BaudRate <= 28800))
                timeWaitResponse_ms = timeWaitResponse_ms * 2;

            byte[] tx = GenerateRequest_Fun65(addrMb, mB_Functions, addrMM, count, val);


            byte[] result = null;

            bool is_result_received = false;

            // Each pass sends the same frame. The loop ends when a reply is accepted or CountTry
            // attempts are used. The busy case below decrements i, so such a reply does not use up
            // an attempt.
            for (int i = 0; (i < CountTry) && (!is_result_received); i++)
            {
                try
                {
                    if (serial.IsConnected())
                    {

                        // Drops stale bytes so that the reply parse starts at the beginning of a
                        // frame.
                        serial.DiscardInBuf();
                        serial.Write(tx, 0, tx.Length);
                        if (is_log_enabled) Debug_WriteLine(serial.ToString() + " Send:" + BitConverter.ToString(tx));
                    }
                    else
                    {
                        return result;
                    }

                }
                catch (Exception)
                {
                    return result;
                }

                // Counted only after a successful write; the connection and write failures above
                // return at once without counting.
                counterSend++;
                //приём
                bool all_recv_success = false;
                if (serial.IsConnected())
                {

                    // Holds the first 5 reply bytes. Once they arrive, the expected frame length
                    // becomes 7 plus the word that Utility.Convert.GetWord reads at offset 3, for
                    // example a word of 10 gives 17 bytes.
                    byte[] fullrx = new byte[5];

                    Stopwatch TakeTimeMs = new Stopwatch();

                    int fl_t = 0;
                    // fl_t counts header bytes already pulled off the port, so the wait ends when
                    // buffered bytes plus consumed bytes reach MbCount. If enough bytes are
                    // already buffered, the loop body never runs.
                    while ((serial.IsConnected()) && (((SerialTransport)serial).serialPort.BytesToRead + fl_t < MbCount))
                    {
                        // Start on a running Stopwatch does nothing, so the elapsed time is
                        // measured from the first pass through the loop.
                        TakeTimeMs.Start();

                        if (((SerialTransport)serial).serialPort.BytesToRead + fl_t >= 5)
                        {
                            if (fl_t == 0)
                            {
                                if (serial.Read(fullrx, 0, 5) == 5)
                                {
                                    MbCount = 7 + (int)Utility.Convert.GetWord(fullrx, 3);
                                }
                                fl_t = 5;
                            }

                        }
                        if (TakeTimeMs.ElapsedMilliseconds >= timeWaitResponse_ms)
                        {
                            TakeTimeMs.Stop();

                            // After the timeout, a 5-byte header whose function byte equals the
                            // request function with 0x80 set, and whose byte 2 is 6, is treated as
                            // busy. Exception code 6 means the server device is busy in the Modbus
                            // standard. In that case i-- and the flag skip parsing, and the frame
                            // is resent. If the header never arrived, fullrx is still all zero,
                            // the test fails, and the code falls through to parse whatever is
                            // buffered.
                            if ((fullrx.Length != 5) || (fullrx[1] != (tx[1] | 0x80)) || (fullrx[2] != 6))
                            {
                                break;
                            }
                            i--;
                            all_recv_success = true;
                            break;

                        }
                        Thread.Sleep((int)1);
                    }
                    //ожидание остатка
                    if (!all_recv_success)
                    {
                        // On serial lines, whatever is still buffered is read. Other transports
                        // request 255 bytes, although Ethernet never reaches this point.
                        uint fl_size = (uint)((serial.Type == TransportType.TYPE_SERIAL) ? ((SerialTransport)serial).serialPort.BytesToRead : 255);

                        if (fl_size != 0)
                        {
                            try
                            {
                                // The reply is reassembled as the 5 header bytes already read
                                // followed by the rest. When the header was not consumed (fl_t 0),
                                // the read starts at offset 0 instead.
                                byte[] rx = new byte[fullrx.Length + fl_size];
                                System.Buffer.BlockCopy(fullrx, 0, rx, 0, fullrx.Length);

                                int temp = serial.Read(rx, fl_t, (int)(fl_size)) + fl_t;

                                // The CRC check runs over exactly the bytes received, header
                                // included.
                                if (checkResponse(rx, (uint)(temp)))
                                {
                                    is_result_received = true;

                                    counterSucc++;
                                    // Reply layout as parsed here: rx[4] is a length byte covering
                                    // rx[5] and the data, and the high bit of rx[5] selects the
                                    // format. With the bit clear, the result is the rx[4]-1 bytes
                                    // starting at rx[6]; for example, rx[4] = 11 yields the 10
                                    // bytes rx[6] to rx[15].
                                    int data_len = (int)rx[4];

                                    //255 - ошибка                                        
                                    if ((rx[5] & 0x80) == 0)

                                    {

                                        result = new byte[data_len - 1];

                                        System.Buffer.BlockCopy(rx, 6, result, 0, (int)data_len - 1);


                                        // A zero-length payload ends the retry loop with an empty
                                        // array, not null.
                                        if (result.Length == 0) break;
                                    }
                                    else
                                    {
                                        // With the high bit of rx[5] set, the device reports a
                                        // larger buffer. A 4-byte total size is read at rx[6], and
                                        // the first 244 bytes are copied from rx[10]. A reply
                                        // shorter than 254 bytes makes that copy throw, and the
                                        // exception is caught below as an error.
                                        uint size_data = (uint)Utility.Convert.GetDWordInd(rx, 6);

                                        result = new byte[244];


                                        //адаптация
                                        System.Buffer.BlockCopy(rx, 10, result, 0, 244);
                                        if (result.Length == 0) break;
                                        List<byte> cat = new List<byte>(result);


                                        int offset = 244;//по сколотко покрали
                                        // Fetches the rest of the buffer with READ_BUFFER
                                        // requests. Each 5-byte payload carries the offset bytes
                                        // from Utility.Convert.GetByte and a chunk length capped
                                        // at 210. The first 4 bytes of each reply are skipped and
                                        // the rest appended. Example with a size of 500: offset
                                        // 244, ask for 210, then offset 454, ask for 46, then stop
                                        // at 500. A null or too-short reply aborts with null.
                                        // Afterwards a zero-count READ_BUFFER request ends the
                                        // transfer, and its reply is ignored.
                                        while (size_data > offset)
                                        {
                                            byte[] tx_data = new byte[5];
                                            byte[] offs = Utility.Convert.GetByte(offset);
                                            System.Buffer.BlockCopy(offs, 0, tx_data, 0, offs.Length);
                                            tx_data[4] = (byte)(((size_data - offset) < 210) ? (size_data - offset) : (210));
                                            // Recurses through the variant without the lock,
                                            // because this exchange already holds it. The call
                                            // goes through SerialPortActive_ and overwrites
                                            // MbCount for its own reply.
                                            byte[] responce = SendRequestToPort_fun65WithOutMutex(ref SerialPortActive_, addrMb, MB_Functions.MB_USER_FUNCTION_65, (ushort)mbuf65_SubfunctionCode.MBUF65_SC_READ_BUFFER, 5, tx_data);

                                            if ((responce == null) || (responce.Length <= 4)) return null;
                                            offset += responce.Length - 4;

                                            byte[] data = new byte[responce.Length - 4];
                                            System.Buffer.BlockCopy(responce, 4, data, 0, data.Length);
                                            cat.AddRange(data);
                                        }


                                        //завершить
                                        SendRequestToPort_fun65WithOutMutex(ref SerialPortActive_, addrMb, MB_Functions.MB_USER_FUNCTION_65, (ushort)mbuf65_SubfunctionCode.MBUF65_SC_READ_BUFFER, 0, null);
                                        return cat.ToArray();
                                    }
                                    break;
                                }

                            }
                            catch (Exception)
                            {
                                // A failed read, CRC parse or copy counts as an error, and the
                                // retry loop continues.
                                counterErr++;
                            }

                        }
                    }
                    else
                        counterErr++;
                }
                else
                    counterErr++;
            }

            return result;
        }

        /// <summary>
        /// Ethernet form of function 65. It builds the RTU frame, drops its CRC and puts the Modbus
        /// TCP header in front. For example, count 5 gives a 12-byte RTU frame, len 10 and a
        /// 16-byte packet whose length field is 10. The length field covers the unit id and the
        /// PDU, as the TCP framing requires. Only plain payload replies are returned; the
        /// multi-part buffer form is not handled here.
        /// </summary>
        private byte[] SendRequestToPort_fun65WithOutMutexEth(ref ITransport serial, uint addrMb, MB_Functions mB_Functions,
            ushort addrMM, int count, byte[] val = null, int timeWaitResponse_ms = 1000, int CountTry = 3)
        {
            if ((serial == null) || (serial.Type != TransportType.TYPE_ETH)) return null;
            byte[] data = GenerateRequest_Fun65(addrMb, mB_Functions, addrMM, count, val);
            byte[] result = null;

            int len = data.Length - CRC16_LEN;

            //create an array of length Mg header + the slave command length without CRC
            byte[] tx = new byte[MB_TCP_HEADER_LEN + len];

            //copy adrs, commands, startH, startL, numH values to the last char (excludes CRC)
            Array.Copy(data, 0, tx, MB_TCP_HEADER_LEN, len);

            // Это ModbusTCP, в slave command нет CRC, это зато заполняем заголовок:
            // .. CRC поделили на два: id сообщения и protocol id (оба всегда нулевые)
            tx[2] = 0;
            // Protocol id is always 0, and the receive check below requires 0 in the reply.
            tx[3] = 0;
            // ..задаём длину без id (2 байта) и без CRC (2 байта)
            tx[4] = (byte)((len) >> 8);
            // Length field, big-endian, equal to the RTU frame without its CRC.
            tx[5] = (byte)(len);

            bool is_result_received = false;

            for (int i = 0; (i < CountTry) && (!is_result_received); i++)
            {

                // Every attempt gets a fresh transaction id, so a late reply to an earlier attempt
                // fails the id check instead of being accepted.
                int id = ++MbTcpTransactionId;
                tx[0] = (byte)((id) >> 8);
                tx[1] = (byte)(id);

                try
                {
                    if (serial.IsConnected())
                    {
                        if (is_log_enabled) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": Snd: " + BitConverter.ToString(tx));
                        serial.DiscardInBuf();
                        serial.Write(tx, 0, tx.Length);


                    }
                    else
                    {
                        if (is_log_enabled) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": ERROR: SERIAL NOT CONNECTED!");
                        return result;
                    }

                }
                catch (Exception)
                {
                    if (is_log_enabled) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": ERROR: WRITE EXCEPTION!");
                    return result;
                }

                counterSend++;
                //приём
                if (serial.IsConnected())
                {

                    // The header is read first with a per-attempt timeout. A short read leaves the
                    // attempt without a result, and the next attempt resends.
                    byte[] rx_header = new byte[MB_TCP_HEADER_LEN];

                    serial.setReadTimeout(timeWaitResponse_ms);
                    int rx_header_size = serial.Read(rx_header, 0, rx_header.Length);
                    if (is_log_enabled && rx_header_size > 0) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": Rcv: " + BitConverter.ToString(rx_header, 0, rx_header_size));

                    if (rx_header_size == rx_header.Length)
                    {
                        int rx_id = (rx_header[0] << 8) | (rx_header[1]);
                        int rx_cmd = (rx_header[2] << 8) | (rx_header[3]);
                        int rx_len = (rx_header[4] << 8) | (rx_header[5]);

                        // The reply is accepted only if it echoes the id, uses protocol 0 and
                        // declares a body of 3 to 254 bytes.
                        if ((rx_id == id) && (rx_cmd == 0) && (rx_len >= 3) && (rx_len < 255))
                        {
                            // байт определяющий длину будет лишний 
                            byte[] rx = new byte[rx_len];
                            // The body starts with the unit id, so the offsets match the serial
                            // layout: rx[4] is the length byte, rx[5] the flag and the data starts
                            // at rx[6].
                            int rx_size = serial.Read(rx, 0, rx.Length);
                            if (is_log_enabled && rx_size > 0) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": Rcv: " + BitConverter.ToString(rx, 0, rx_size));

                            // Length checks: at least 6 bytes, a length byte of at least 1, and
                            // the data that byte declares must fit in what was read. For example,
                            // 16 bytes read with rx[4] = 11 needs 10 ≤ 10, which passes.
                            if ((rx_size < 6) || (rx[4] < 1) || ((int)rx[4] - 1 > rx_size - 6))
                            {
                                counterErr++;
                                if (is_log_enabled) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": ERROR: Invalid length!");
                                continue;
                            }

                            int data_len = (int)rx[4];
                            //255 - ошибка                                        
                            if ((rx[5] & 0x80) > 0)
                            {
                                // A set high bit ends the exchange; the result stays null because
                                // the multi-part format is not read on this path.
                                break;
                            }

                            result = new byte[data_len - 1];

                            System.Buffer.BlockCopy(rx, 6, result, 0, (int)data_len - 1);

                            if (result.Length == 0) break;
                            is_result_received = true;
                            // Since is_result_received is now true, continue leaves the retry
                            // loop.
                            continue;
                        }
                        else
                        {
                            // A mismatched header leaves the stream out of step, so the connection
                            // is dropped and reopened after 500 ms before the next attempt.
                            if (is_log_enabled) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": ERROR: Not Valid Header! Reconnect");
                            serial.Disconnect();
                            System.Threading.Thread.Sleep(500);
                            serial.Connect();
                        }
                    }
                }
                else
                {
                    counterErr++;
                    if (is_log_enabled) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": ERROR: Not connected!");
                }
            }

            return result;
        }
        /// <summary>
        /// запрос функция65 - универсальный обмен 
        /// </summary>
        /// <param name="serial">COM-порт</param>
        /// <param name="addrMb">Адрес устройства в полевой шине.</param>
        /// <param name="mB_Functions">Функция Modbus на выполнение.</param>
        /// <param name="addrMM">Адрес отправляемого модуля.</param>
        /// <param name="count">Количество регистров.</param>
        /// <param name="val">Значение регистра.</param>
        /// <param name="timeWaitResponse_ms">Время ожидания ответа.</param>
        /// <param name="CountTry">Количсетвованиий попыток</param>
        /// <returns></returns>
        private byte[] SendRequestToPort_fun65(ref ITransport serial, uint addrMb, MB_Functions mB_Functions,
        ushort addrMM, int count, byte[] val = null, int timeWaitResponse_ms = 1000, int CountTry = 3)
        {
            // Waits with no time limit, unlike SendRequestToPort. The finally block releases the
            // lock even when the exchange throws.
            MutexIOMb_.WaitOne();
            try
            {
                return SendRequestToPort_fun65WithOutMutex(ref serial, addrMb, mB_Functions, addrMM, count, val, timeWaitResponse_ms, CountTry);
            }
            finally
            {
                MutexIOMb_.Set();
            }
        }


        /// <summary>
        /// Отправки запроса
        /// </summary>
        /// <param name="addrMb">Адрес устройства в полевой шине.</param>
        /// <param name="mB_Functions">Функция Modbus на выполнение.</param>
        /// <param name="addrMM">Адрес отправляемого модуля.</param>
        /// <param name="count">Количество регистров.</param>
        /// <param name="val">Значение регистра.</param>
        /// <param name="timeWaitResponse_ms">Время ожидания ответа.</param>
        /// <param name="CountTry">Количсетвованиий попыток</param>
        /// <returns></returns>
        public byte[] SendRequestToPort(ref ITransport serial, uint addrMb, MB_Functions mB_Functions,
            ushort _addrMM, int count, ushort[] val = null, int timeWaitResponse_ms = 500, int CountTry = 3)
        {
            // The base offset is applied before branching, so the Ethernet path receives the
            // already shifted address.
            ushort addrMM = (ushort)(MmBaseAddr + _addrMM);

            if (serial == null)
            {
                return null;
            }
            if (serial.Type == TransportType.TYPE_ETH)
                return SendRequestToPortEth(ref serial, addrMb, mB_Functions, addrMM, count, val, timeWaitResponse_ms, CountTry);
            // Serial lines at 28800 baud or slower get double the wait.
            if ((serial.Type == TransportType.TYPE_SERIAL) && (((SerialTransport)serial).serialPort.BaudRate <= 28800))
                timeWaitResponse_ms = timeWaitResponse_ms * 2;
            // Also added by SendRequestAddr and SendRequest2, so their calls carry it twice.
            // Example with a registry value of 100: SendRequestAddr makes a read wait 600 ms,
            // doubling at 19200 baud gives 1200 ms, and adding it here gives 1300 ms.
            timeWaitResponse_ms += AdditionalTimeoutMs;
            int left_count = count;




            /* 080317 */
            if (!MutexIOMb_.WaitOne(timeWaitResponse_ms * 6)) return null;
            byte[] result = null;
            byte[] rx = null;
            int offset = 0;
            // Splits the request into chunks of at most 117 registers, which keeps a read reply at
            // 117*2+5 = 239 bytes. For example, 250 registers become chunks of 117, 117 and 16 at
            // offsets 0, 117 and 234. A count of 0 or less skips the loop and returns null. A
            // chunk whose retries all fail leaves its slice of the result zero, and the loop moves
            // on.
            while (left_count > 0)
            {



                int size = left_count;
                offset = count - left_count;
                if (left_count > 117)
                {
                    size = 117;
                    left_count = left_count - 117;
                }
                else
                    left_count = 0;
                ushort[] data = null;
                if (val != null)
                {
                    data = new ushort[size];
                    // val must hold at least count values; each chunk copies its own slice.
                    Array.Copy(val, offset, data, 0, size);
                }
                // Building the frame resets MbCount for this chunk, which the receive code below
                // compares against.
                byte[] tx = GenerateRequest(addrMb, mB_Functions, (ushort)(addrMM + offset), size, data);

                bool is_result_received = false;
                bool all_recv_success = false;

                for (int i = 0; (i < CountTry) && (!is_result_received); i++)
                {
                    try
                    {
                        if (serial.IsConnected())
                        {

                            if (is_log_enabled) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": Snd: " + BitConverter.ToString(tx));
                            serial.DiscardInBuf();
                            serial.Write(tx, 0, tx.Length);
                        }
                        else
                        {
                            // This method has no finally block, so every early return releases the
                            // lock itself first.
                            MutexIOMb_.Set();
                            if (is_log_enabled) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": ERROR: SERIAL NOT CONNECTED!");
                            return result;
                        }

                    }
                    catch (Exception)
                    {
                        MutexIOMb_.Set();
                        if (is_log_enabled) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": ERROR: WRITE EXCEPTION!");
                        return result;
                    }

                    counterSend++;
                    all_recv_success = false;
                    //приём
                    if (serial.IsConnected())
                    {
                        // Serial lines are polled every millisecond until MbCount bytes are
                        // buffered or the timeout expires.
                        if (serial.Type == TransportType.TYPE_SERIAL)
                        {
                            Stopwatch TakeTimeMs = new Stopwatch();

                            try
                            {
                                while ((serial.IsConnected()) && (((SerialTransport)serial).serialPort.BytesToRead < MbCount))
                                {
                                    TakeTimeMs.Start();
                                    if (TakeTimeMs.ElapsedMilliseconds >= timeWaitResponse_ms)
                                    {
                                        TakeTimeMs.Stop();
                                        // A 5-byte leftover is an exception reply: address,
                                        // function with 0x80 set, code and CRC. Code 6 decrements
                                        // i, so a busy device does not use up an attempt. Any
                                        // timeout sets the flag, which sends this attempt to the
                                        // drain-and-count branch below.
                                        if (((SerialTransport)serial).serialPort.BytesToRead == 5)
                                        {
                                            byte[] fullrx = new byte[5];
                                            int fl_answ5 = serial.Read(fullrx, 0, 5);
                                            if (is_log_enabled && fl_answ5 > 0) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": Rcv: " + BitConverter.ToString(fullrx, 0, fl_answ5));
                                            if (fullrx[2] == 6) i--;
                                        }
                                        all_recv_success = true;
                                        break;
                                    }
                                    Thread.Sleep((Int32)1);
                                }
                            }
                            catch (Exception exc)
                            {
                                // A ThreadAbortException returns null at once.
                                if (exc is ThreadAbortException) return null;
                                counterErr++;
                            }


                        }

                        // Reached when MbCount bytes arrived in time, or for non-serial
                        // transports, which skip the wait.
                        if (!all_recv_success)
                        {


                            // Serial reads exactly what is buffered; other transports ask for up
                            // to 256 bytes.
                            uint fl_size = 0;
                            if (serial.Type == TransportType.TYPE_SERIAL)
                            {
                                try
                                {
                                    fl_size = (uint)((serial.IsConnected()) ? ((SerialTransport)serial).serialPort.BytesToRead : 0);
                                }
                                catch (Exception exc)
                                {
                                    if (exc is ThreadAbortException) return null;
                                    counterErr++;
                                }
                            }
                            else
                                fl_size = 256; // для eth 256 чтения

                            if (fl_size != 0)
                            {

                                try
                                {
                                    rx = new byte[fl_size];
                                    int real_count = ((serial.IsConnected()) ? serial.Read(rx, 0, (int)fl_size) : 0);
                                    if (is_log_enabled && real_count > 0) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": Rcv: " + BitConverter.ToString(rx, 0, real_count));
                                    // An exception reply, with the function high bit set, becomes
                                    // the 3-byte marker FF FF 80. The attempt is not marked
                                    // successful, so it is retried. When every attempt gets this
                                    // reply, the marker is what the caller receives. The test
                                    // checks the buffer length, not the number of bytes read.
                                    if ((rx.Length > 2) && ((rx[1] & 0x80) > 0))
                                    {
                                        result = new byte[3];
                                        result[0] = 0xFF;
                                        result[1] = 0xFF;
                                        result[2] = 0x80;
                                        continue;

                                    }

                                    // Function 65 replies are accepted at any length; other
                                    // replies need at least MbCount bytes.
                                    if (mB_Functions == MB_Functions.MB_USER_FUNCTION_65 || MbCount <= real_count)
                                    {
                                        if (checkResponse(rx, (uint)real_count))
                                        {
                                            // Holding-register reads must match exactly, for
                                            // example 25 bytes for 10 registers. Otherwise the
                                            // input is discarded and the request retried.
                                            if ((mB_Functions == MB_Functions.MB_READ_HOLDING_REGISTERS) && (real_count != 5 + 2 * size))
                                            {
                                                Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": ERROR: Read " + real_count.ToString() + ", expected " + (5 + 2 * size).ToString());
                                                serial.DiscardInBuf();
                                                continue;
                                            }




                                            is_result_received = true;
                                            counterSucc++;
                                            if (result == null)
                                            {
                                                // Allocated once for the whole request, 2 bytes per
                                                // register, and filled chunk by chunk.
                                                result = new byte[count * 2];

                                            }

                                            // Copies from rx[3], past the address, function and
                                            // byte count, keeping the device's big-endian byte
                                            // order. For example, the second chunk at offset 117
                                            // lands at byte 234. For write functions, the echoed
                                            // reply bytes are copied instead of register data.
                                            System.Buffer.BlockCopy(rx, 3, result, (int)offset * 2, Math.Min(rx.Length - 3, (int)size * 2));
                                        }

                                    }
                                }
                                catch (Exception exc)
                                {
                                    if (exc is ThreadAbortException) return null;
                                    counterErr++;
                                }
                            }

                        }
                        else
                        {
                            // Timeout branch: drains whatever arrived, logs it or a timeout, and
                            // counts an error before the next attempt.
                            uint fl_size = (uint)((serial.IsConnected()) ? ((SerialTransport)serial).serialPort.BytesToRead : 0);

                            rx = new byte[fl_size];
                            int real_count = ((serial.IsConnected()) ? serial.Read(rx, 0, (int)fl_size) : 0);

                            if (is_log_enabled)
                            {
                                if (real_count > 0) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": Rcv: " + BitConverter.ToString(rx, 0, real_count));
                                else Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": Rcv: TIMEOUT");
                            }
                            counterErr++;
                        }
                    }
                    else
                        counterErr++;
                }
            }

            /* 080317 */
            MutexIOMb_.Set();
            // Null when no chunk succeeded and no exception reply was seen.
            return result;
        }

        /// <summary>
        /// Отправки запроса (Ethernet).<br />
        /// Данные в формате big endian, без контрольной суммы<br />
        /// (изготовитель утверждает что порядок не регламентирован протоколом)<br />
        /// </summary>
        /// <param name="addrMb">Адрес устройства в полевой шине.</param>
        /// <param name="mB_Functions">Функция Modbus на выполнение.</param>
        /// <param name="addrMM">Адрес отправляемого модуля.</param>
        /// <param name="count">Количество регистров.</param>
        /// <param name="val">Значение регистра.</param>
        /// <param name="timeWaitResponse_ms">Время ожидания ответа.</param>
        /// <param name="CountTry">Количсетвованиий попыток</param>
        /// <returns></returns>
        private byte[] SendRequestToPortEth(ref ITransport serial, uint addrMb, MB_Functions mB_Functions,
            ushort addrMM, int count, ushort[] val = null, int timeWaitResponse_ms = 500, int CountTry = 3)
        {
            // Ethernet form of SendRequestToPort with the same 117-register chunking. There is no
            // baud-rate doubling, but AdditionalTimeoutMs is added again on top of whatever the
            // caller already included.
            if (serial == null) { return null; } // порт закрыт
            timeWaitResponse_ms += AdditionalTimeoutMs;
            int left_count = count;
            if (!MutexIOMb_.WaitOne(timeWaitResponse_ms * 6))
            {
                Debug_WriteLine(serial.ToString() + " " + __FUNC__() + "mutex timeout!");
                return null; // таймаут на мьютексе
            }
            byte[] result = null; // IWord response
            int offset = 0;
            while (left_count > 0)
            {

                int size = left_count;
                offset = count - left_count;
                if (left_count > 117)
                {
                    size = 117;
                    left_count = left_count - 117;
                }
                else
                    left_count = 0;

                ushort[] data = null;
                if (val != null)
                {
                    data = new ushort[size];
                    Array.Copy(val, offset, data, 0, size);
                }
                //formats the modbus tcp message
                byte[] txc = GenerateRequest(addrMb, mB_Functions, (ushort)(addrMM + offset), size, data); // с контрольной суммой

                // RTU frame without its CRC. For example, a 10-register read gives an 8-byte
                // frame, len 6 and a 12-byte packet.
                int len = txc.Length - CRC16_LEN;

                //create an array of length Mg header + the slave command length without CRC
                byte[] tx = new byte[MB_TCP_HEADER_LEN + len];

                //copy adrs, commands, startH, startL, numH values to the last char (excludes CRC)
                Array.Copy(txc, 0, tx, MB_TCP_HEADER_LEN, len);

                // One transaction id per chunk, assigned before the retry loop, so every retry of
                // the chunk reuses it.
                int id = ++MbTcpTransactionId;
                tx[0] = (byte)((id) >> 8);
                tx[1] = (byte)(id);

                // Это ModbusTCP, в slave command нет CRC, это зато заполняем заголовок:
                // .. CRC поделили на два: id сообщения и protocol id (оба всегда нулевые)
                tx[2] = 0;
                // Protocol id is always 0, and the receive check requires it.
                tx[3] = 0;
                // ..задаём длину без id (2 байта) и без CRC (2 байта)
                tx[4] = (byte)((len) >> 8);
                tx[5] = (byte)(len);

                bool is_result_received = false;

                for (int i = 0; (i < CountTry) && (!is_result_received); i++)
                {
                    try
                    {
                        if (serial.IsConnected())
                        {
                            if (is_log_enabled) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": Snd: " + BitConverter.ToString(tx));
                            serial.DiscardInBuf();
                            serial.Write(tx, 0, tx.Length);

                        }
                        else
                        {
                            MutexIOMb_.Set();
                            if (is_log_enabled) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": ERROR: SERIAL NOT CONNECTED!");
                            return result;
                        }
                    }
                    catch (Exception)
                    {
                        MutexIOMb_.Set();
                        if (is_log_enabled) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": ERROR: WRITE EXCEPTION!");
                        return result;
                    }

                    counterSend++;
                    //приём
                    if (serial.IsConnected())
                    {
                        byte[] rx_header = new byte[MB_TCP_HEADER_LEN];

                        // The header is read with the response timeout. A short header read ends
                        // the attempt without counting an error.
                        serial.setReadTimeout(timeWaitResponse_ms);
                        int rx_header_size = serial.Read(rx_header, 0, rx_header.Length);
                        if (is_log_enabled) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": Rcv: " + BitConverter.ToString(rx_header, 0, rx_header_size));

                        if (rx_header_size == rx_header.Length)
                        {
                            int rx_id = (rx_header[0] << 8) | (rx_header[1]);
                            int rx_cmd = (rx_header[2] << 8) | (rx_header[3]);
                            int rx_len = (rx_header[4] << 8) | (rx_header[5]);

                            // Same header acceptance rule as the function 65 Ethernet path, but a
                            // mismatch only logs and retries; it does not reconnect.
                            if ((rx_id == id) && (rx_cmd == 0) && (rx_len >= 3) && (rx_len < 255))
                            {
                                // байт определяющий длину будет лишний 
                                byte[] rx = new byte[rx_len];
                                // The body is unit id, function, byte count and data, so the data
                                // again starts at rx[3].
                                int rx_size = serial.Read(rx, 0, rx.Length);
                                if (is_log_enabled) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": Rcv: " + BitConverter.ToString(rx, 0, rx_size));


                                // MbCount includes the RTU CRC, so the body length plus 2 is
                                // compared with it. For example, a 10-register read needs 23 + 2 ≥
                                // 25. A 3-byte exception body fails this test, is only logged, and
                                // the chunk is retried.
                                if (mB_Functions == MB_Functions.MB_USER_FUNCTION_65 || MbCount <= rx_size + CRC16_LEN)

                                {
                                    is_result_received = true;

                                    counterSucc++;
                                    if (result == null)
                                    {
                                        result = new byte[count * 2];

                                    }

                                    // The copy length comes from the header's declared length, not
                                    // from the bytes actually read, and is capped at the chunk's
                                    // size*2.
                                    System.Buffer.BlockCopy(rx, 3, result, (int)offset * 2, Math.Min(rx_len - 3, (int)size * 2));
                                    continue;
                                }
                                else
                                {
                                    if (is_log_enabled) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": ERROR: MbCount " + MbCount.ToString() + " > sizeRead " + (rx_size + CRC16_LEN).ToString());
                                }
                            }
                            else
                            {
                                if (is_log_enabled) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": ERROR: Not Valid Header!");
                            }
                        }

                    }
                    else
                    {
                        counterErr++;
                        if (is_log_enabled) Debug_WriteLine(serial.ToString() + " " + __FUNC__() + ": ERROR: Not connected!");
                    }
                }
            }
            // The lock is released once after all chunks have finished.
            MutexIOMb_.Set();

            return result;
        }
        /// <summary>
        /// запрос функция № 3 (холдинг регистры, которые можно чтения и записи
        /// </summary>
        /// <param name="serial">COM-порт</param>
        /// <param name="addrMb">Адрес устройства в полевой шине.</param>
        /// <param name="mB_Functions">Функция Modbus на выполнение.</param>
        /// <param name="addrMM">Адрес отправляемого модуля.</param>
        /// <param name="count">Количество регистров.</param>
        /// <param name="val">Значение регистра.</param>
        /// <returns></returns>
        public byte[] SendRequest(MB_Functions mB_Functions, ushort addrMM, int count, ushort[] val = null)
        {
            // Uses the stored device address and inherits the timeout rules of SendRequestAddr.
            return SendRequestAddr(AddrMb_, mB_Functions, addrMM, count, val);
        }
        /// <summary>
        /// запрос функция № 3 (холдинг регистры, которые можно чтения и записи
        /// </summary>
        /// <param name="mbAddr">Адрес модуля</param>
        /// <param name="serial">COM-порт</param>
        /// <param name="addrMb">Адрес устройства в полевой шине.</param>
        /// <param name="mB_Functions">Функция Modbus на выполнение.</param>
        /// <param name="addrMM">Адрес отправляемого модуля.</param>
        /// <param name="count">Количество регистров.</param>
        /// <param name="val">Значение регистра.</param>
        /// <returns></returns>
        public byte[] SendRequestAddr(uint mbAddr, MB_Functions mB_Functions, ushort addrMM, int count, ushort[] val = null)
        {
            // Reads default to 500 ms and 3 attempts. Both write functions get 2000 ms and 4
            // attempts. AdditionalTimeoutMs is then added, and SendRequestToPort adds it again.
            int timeWaitResponse_ms = 500;
            int countTry = 3;

            if (mB_Functions == MB_Functions.MB_WRITE_SINGLE_REGISTER ||
                mB_Functions == MB_Functions.MB_WRITE_MULTIPLE_REGISTERS)
            {
                timeWaitResponse_ms += 1500;
                countTry++;

            }
            timeWaitResponse_ms += AdditionalTimeoutMs;
            return SendRequestToPort(ref SerialPortActive_, mbAddr, mB_Functions, addrMM, count, val, timeWaitResponse_ms, countTry);
        }

        /// <summary>
        /// The caller chooses the timeout and retry count, with 2 attempts by default.
        /// AdditionalTimeoutMs is added here and again inside SendRequestToPort.
        /// </summary>
        public byte[] SendRequest2(MB_Functions mB_Functions, ushort addrMM, int count, ushort[] val = null,
                int timeWaitResponse_ms = 500, int countTry = 2)
        {
            timeWaitResponse_ms += AdditionalTimeoutMs;
            return SendRequestToPort(ref SerialPortActive_, AddrMb_, mB_Functions, addrMM, count,
                val, timeWaitResponse_ms, countTry);
        }

        /// <summary>
        /// запрос функция № 65
        /// </summary>
        /// <param name="mB_Functions">Функция Modbus на выполнение.</param>
        /// <param name="addrMM">Адрес отправляемого модуля.</param>
        /// <param name="count">Количество регистров.</param>
        /// <param name="val">Значение регистра.</param>
        /// <param name="serialPortActive">COM-порт</param>
        /// <param name="addrMb">Адрес устройства в полевой шине.</param>
        /// <param name="timeWaitResponse_ms">Время ожидания ответа.</param>
        /// <param name="countTry">Количсетвованиий попыток</param>
        /// <returns></returns>
        public byte[] SendRequest_fun65(MB_Functions mB_Functions, ushort addrMM, int count, byte[] val = null,
        int timeWaitResponse_ms = 1000, int countTry = 2)
        {
            // Adds AdditionalTimeoutMs once; the function 65 routines themselves do not add it.
            timeWaitResponse_ms += AdditionalTimeoutMs;
            return SendRequestToPort_fun65(ref SerialPortActive_, AddrMb_, mB_Functions, addrMM, count,
                val, timeWaitResponse_ms, countTry);

        }

        /// <summary>
        /// запрос функция № 3 (холдинг регистры, которые можно чтения и записи
        /// ADDR IS 249
        ///  </summary>
        /// <param name="serial">COM-порт</param>
        /// <param name="addrMb">Адрес устройства в полевой шине.</param>
        /// <param name="mB_Functions">Функция Modbus на выполнение.</param>
        /// <param name="addrMM">Адрес отправляемого модуля.</param>
        /// <param name="count">Количество регистров.</param>
        /// <param name="val">Значение регистра.</param>
        /// <returns></returns>
        public byte[] SendRequestAddr249(MB_Functions mB_Functions, ushort addrMM, int count, ushort[] val = null,
            int timeWaitResponse_ms = 1000, int countTry = 3)
        {
            // Fixed device address 249. No extra timeout is added here, but SendRequestToPort
            // still adds AdditionalTimeoutMs once.
            return SendRequestToPort(ref SerialPortActive_, 249, mB_Functions, addrMM, count, val, timeWaitResponse_ms, countTry);
        }

        /// <summary>
        /// запрос функция № 3 (холдинг регистры, которые можно чтения и записи
        /// ADDR IS 248
        ///  </summary>
        /// <param name="serial">COM-порт</param>
        /// <param name="addrMb">Адрес устройства в полевой шине.</param>
        /// <param name="mB_Functions">Функция Modbus на выполнение.</param>
        /// <param name="addrMM">Адрес отправляемого модуля.</param>
        /// <param name="count">Количество регистров.</param>
        /// <param name="val">Значение регистра.</param>
        /// <returns></returns>
        public byte[] SendRequestAddr248(MB_Functions mB_Functions, ushort addrMM, int count, ushort[] val = null,
            int timeWaitResponse_ms = 1000, int countTry = 3)
        {
            // Fixed device address 248, with the same timeout handling as the 249 variant.
            return SendRequestToPort(ref SerialPortActive_, 248, mB_Functions, addrMM, count, val, timeWaitResponse_ms, countTry);
        }


        /// <summary>
        /// запрос функция № 65 (холдинг регистры, которые можно чтения и записи
        /// ADDR IS 249
        ///  </summary>
        /// <param name="serial">COM-порт</param>
        /// <param name="addrMb">Адрес устройства в полевой шине.</param>
        /// <param name="mB_Functions">Функция Modbus на выполнение.</param>
        /// <param name="addrMM">Адрес отправляемого модуля.</param>
        /// <param name="count">Количество регистров.</param>
        /// <param name="val">Значение регистра.</param>
        /// <returns></returns>
        public byte[] SendRequestAddr249_fun65(MB_Functions mB_Functions, ushort addrMM, int count, byte[] val = null,
            int timeWaitResponse_ms = 1000, int countTry = 3)
        {
            // Function 65 to fixed address 249 with the caller's timeout unchanged;
            // AdditionalTimeoutMs is not added anywhere on this path.
            return SendRequestToPort_fun65(ref SerialPortActive_, 249, mB_Functions, addrMM, count, val, timeWaitResponse_ms, countTry);
        }

        /// <summary>
        /// запрос функция № 65 (холдинг регистры, которые можно чтения и записи
        /// ADDR IS 248
        ///  </summary>
        /// <param name="serial">COM-порт</param>
        /// <param name="addrMb">Адрес устройства в полевой шине.</param>
        /// <param name="mB_Functions">Функция Modbus на выполнение.</param>
        /// <param name="addrMM">Адрес отправляемого модуля.</param>
        /// <param name="count">Количество регистров.</param>
        /// <param name="val">Значение регистра.</param>
        /// <returns></returns>
        public byte[] SendRequestAddr248_fun65(MB_Functions mB_Functions, ushort addrMM, int count, byte[] val = null,
            int timeWaitResponse_ms = 1000, int countTry = 3)
        {
            // Function 65 to fixed address 248; like the 249 variant, it adds no extra timeout.
            return SendRequestToPort_fun65(ref SerialPortActive_, 248, mB_Functions, addrMM, count, val, timeWaitResponse_ms, countTry);
        }



        #endregion

        #region Вспомогательные функции
        /// <summary>
        /// Проверка ответа
        /// </summary>
        /// <param name="buf">Массив.</param>
        /// <param name="count">Длина.</param>
        /// <returns></returns>
        public bool checkResponse(byte[] buf, uint count)
        {
            // Computes CRC16 over all but the last two bytes and compares it with those two bytes
            // read low byte first. For example, for a 7-byte frame, bytes 0 to 4 are checked
            // against byte 5 (low) and byte 6 (high). A count of 0 is rejected before any
            // indexing. When logging is on, the frame is logged whether or not the check passes.
            if (count == 0) return false;
            ushort crcObs, crc;
            crc = Crc.crc16(buf, count - 2);
            crcObs = (ushort)((buf[count - 1] << 8) | (buf[count - 2]));

            bool isValid = (crc == crcObs);
            if (is_log_enabled)
            {
                Debug_WriteLine("Read:" + BitConverter.ToString(buf, 0, (int)count));
                Debug_WriteLine("CRC" + ((isValid) ? ": OK" : ": ERR"));
            }
            return isValid;
        }
        #endregion

        #region Структура

        private delegate bool delThread
         (uint addrMm, MB_Functions mB_Functions, byte[] buf, uint count);
        #endregion

        /// <summary>
        /// Shows the device address and transport while connected; otherwise it returns a fixed
        /// inactive label.
        /// </summary>
        public override string ToString()
        {
            string serName = string.Empty;

            if (SerialIsOpen())
                serName = string.Format("Адрес{0},{1}", AddrMb_, SerialPortActive_.ToString());
            else serName = "не активен";

            return serName;
        }

    }
}
