using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Modbus;
using Modbus.Utility;
using Xunit;
using MB = Modbus.Modbus;
using Convert = Modbus.Utility.Convert;

namespace Iris.Tests
{
    public class ModbusTransportTests
    {
        private static void WriteAndReadBack(DeviceStub stub)
        {
            var mb = new MB(stub.Transport(), 1);
            // The values run 1, 8, 15, … with none equal to 0, so a register that was never
            // written would show up as a mismatch.
            ushort[] values = Enumerable.Range(0, 300).Select(i => (ushort)(i * 7 + 1)).ToArray();

            Assert.NotNull(mb.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, 0x2000, values.Length, values));
            // This overwrites only the first of the 300 registers, which is why values[0] becomes
            // 0xBEEF before the comparison.
            Assert.NotNull(mb.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, 0x2000, 1, new ushort[] { 0xBEEF }));
            byte[] back = mb.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 0x2000, values.Length);

            // More than 117 registers: the library splits the exchange and joins the answers.
            Assert.Equal(values.Length * 2, back.Length);
            values[0] = 0xBEEF;
            Assert.Equal(values, Enumerable.Range(0, values.Length).Select(i => Convert.GetWord(back, i * 2)));
            Assert.Equal(values, stub.Registers.Skip(0x2000).Take(values.Length));
            mb.Disconnect();
        }

        [Fact]
        public void Tcp_WritesAndReadsBack()
        {
            using var stub = DeviceStub.Tcp();
            WriteAndReadBack(stub);
        }

        [Fact]
        public void Rtu_WritesAndReadsBack()
        {
            using var stub = DeviceStub.Rtu();
            WriteAndReadBack(stub);
        }

        [Fact]
        public void NoAnswer_GivesNull()
        {
            // The stand-in answers only its own unit address.
            using var tcp = DeviceStub.Tcp("--addr", "5");
            Assert.Null(new MB(tcp.Transport(), 1).SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 0x100, 2));
            using var rtu = DeviceStub.Rtu("--addr", "5");
            Assert.Null(new MB(rtu.Transport(), 1).SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 0x100, 2));
        }

        [Fact]
        public void BadCrc_GivesNull()
        {
            using var pty = new DeviceStub();
            string devicePath = pty.StartSocat();
            using var device = new System.IO.Ports.SerialPort(devicePath, 115200) { ReadTimeout = 3000 };
            device.Open();
            var peer = new Thread(() =>
            {
                // Answers each request of two registers with a reply whose CRC is wrong.
                try
                {
                    while (true)
                    {
                        var req = new byte[8];
                        // Eight bytes is the RTU size of a read-holding-registers request: unit,
                        // function, two address bytes, two count bytes and the CRC.
                        for (int n = 0; n < 8;) n += device.Read(req, n, 8 - n);
                        // Unit 1, function 3, byte count 4, then registers 0x0001 and 0x0002, with
                        // two bytes left for the CRC.
                        var resp = new byte[] { 1, 3, 4, 0, 1, 0, 2, 0, 0 };
                        ushort crc = Crc.crc16(resp, 7);
                        // Only the low CRC byte is inverted, so the high byte is correct and the
                        // frame fails only on the CRC check.
                        resp[7] = (byte)~crc;
                        resp[8] = (byte)(crc >> 8);
                        device.Write(resp, 0, resp.Length);
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true };
            peer.Start();

            Assert.Null(new MB(pty.Transport(), 1).SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 0x100, 2));
        }

        [Fact]
        public void WrongTransactionId_GivesNull()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var peer = new Thread(() =>
            {
                // Answers every request correctly but for a transaction id one higher.
                try
                {
                    using var client = listener.AcceptTcpClient();
                    var s = client.GetStream();
                    // Twelve bytes is the 7-byte MBAP header plus function, two address bytes and
                    // two count bytes.
                    var req = new byte[12];
                    while (true)
                    {
                        for (int n = 0; n < 12;) { int r = s.Read(req, n, 12 - n); if (r == 0) return; n += r; }
                        // The transaction id is read big-endian from the first two bytes and
                        // incremented, so a request with 0x0005 gets a reply with 0x0006.
                        int id = ((req[0] << 8) | req[1]) + 1;
                        // The length field 7 counts the unit id, function, byte count and 4 data
                        // bytes that follow it.
                        s.Write(new byte[] { (byte)(id >> 8), (byte)id, 0, 0, 0, 7, 1, 3, 4, 0, 1, 0, 2 });
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true };
            peer.Start();

            var transport = new IrisTransport.TcpTransport("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            Assert.True(transport.Connect());
            Assert.Null(new MB(transport, 1).SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 0x100, 2));
            listener.Stop();
        }

        [Fact]
        public void Crc16_KnownValues()
        {
            // Read 10 registers from 0 at unit 1: the frame ends C5 CD, low byte first.
            Assert.Equal(0xCDC5, Crc.crc16(new byte[] { 1, 3, 0, 0, 0, 10 }, 6));
            // 0x4B37 is the standard CRC-16/MODBUS check value for "123456789".
            Assert.Equal(0x4B37, Crc.crc16(System.Text.Encoding.ASCII.GetBytes("123456789"), 9));
            // With a length of 0 no byte is processed and the initial value 0xFFFF comes back.
            Assert.Equal(0xFFFF, Crc.crc16(new byte[] { 1, 2 }, 0));
        }

        [Fact]
        public void Convert_KnownValues()
        {
            byte[] b = { 0x12, 0x34, 0x56, 0x78, 0x9A, 0xBC, 0xDE, 0xF0, 0x00, 0x00, 0x3F, 0x80 };
            // GetWord reads big-endian, so 0x12, 0x34 gives 0x1234, while GetWordInv swaps the two
            // bytes.
            Assert.Equal(0x1234, Convert.GetWord(b, 0));
            Assert.Equal(0x1234, Convert.GetWord(0x12, 0x34));
            Assert.Equal(0x3412, Convert.GetWordInv(b, 0));
            // GetDWord puts the first word low and the second word high: 0x1234 and 0x5678 give
            // 0x56781234. The Ind variant reads the bytes fully little-endian.
            Assert.Equal(0x56781234, Convert.GetDWord(b, 0));
            Assert.Equal(0x78563412u, Convert.GetDWordInd(b, 0));
            // Four words with the lowest word first: 0x1234, 0x5678, 0x9ABC, 0xDEF0.
            Assert.Equal(0xDEF09ABC56781234ul, Convert.GetDDWord(b, 0));
            Assert.Equal(0xF0DEBC9A78563412ul, Convert.GetDDWordInd(b, 0));
            // Bytes 8–11 give the words 0x0000 and 0x3F80, which joined low word first make
            // 0x3F800000, that is 1.0f.
            Assert.Equal(1.0f, Convert.GetFloat(b, 8));
            Assert.Equal(new byte[] { 0x78, 0x56, 0x34, 0x12 }, Convert.GetByte(0x12345678));
            // Swaps each byte pair and leaves the odd last byte in place.
            Assert.Equal(new byte[] { 0x34, 0x12, 0x78, 0x56, 0x9A }, Convert.GetByteModbus(new byte[] { 0x12, 0x34, 0x56, 0x78, 0x9A }));
            Assert.Equal(new ushort[] { 0x5678, 0x1234 }, Convert.GetWords(0x12345678));
            // The float 1.0f splits into the words 0 and 0x3F80, low word first.
            Assert.Equal(new ushort[] { 0, 0x3F80 }, Convert.GetDWord(1.0f));
            // FromUnixTime takes milliseconds, so the trailing 500 becomes the milliseconds part,
            // while FromUnixTimeSec takes whole seconds.
            Assert.Equal(new DateTime(2020, 1, 1, 0, 0, 1, 500, DateTimeKind.Utc), Convert.FromUnixTime(1577836801500));
            Assert.Equal(new DateTime(2020, 1, 1, 0, 0, 1, DateTimeKind.Utc), Convert.FromUnixTimeSec(1577836801));
        }
    }
}
