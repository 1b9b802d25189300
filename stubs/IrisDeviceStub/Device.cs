// Stand-in for an IRIS device: its register bank and the Modbus functions it answers.
using System;
using System.IO;
using System.Linq;

namespace IrisDeviceStub
{
    public class Device
    {
        /// <summary>Service addresses the library uses besides the device's own one.</summary>
        private static readonly byte[] ServiceAddresses = { 247, 248, 249 };

        private const byte ExIllegalFunction = 1;
        private const byte ExIllegalAddress = 2;
        private const byte ExIllegalValue = 3;

        /// <summary>Status of a function 65 reply that the device could not carry out.</summary>
        public const byte Fun65Error = 0xFF;

        public readonly ushort[] Registers = new ushort[65536];
        public readonly byte Address;
        private readonly object sync = new object();

        public Device(byte address)
        {
            Address = address;
        }

        public void LoadRegisters(string file)
        {
            foreach (var raw in File.ReadAllLines(file))
            {
                var line = raw.Split('#')[0].Split(new[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (line.Length < 2)
                    continue;
                int addr = Program.ParseNumber(line[0]);
                for (int i = 1; i < line.Length; i++)
                    Registers[addr + i - 1] = (ushort)Program.ParseNumber(line[i]);
            }
        }

        /// <summary>
        /// Answers one request (unit address, function, data; no CRC or TCP header). Null when the
        /// request is not for this device.
        /// </summary>
        public byte[] Handle(byte[] req, bool rtu)
        {
            if (req.Length < 2 || (req[0] != Address && !ServiceAddresses.Contains(req[0])))
                return null;
            lock (sync)
            {
                switch (req[1])
                {
                    case 3: return ReadHolding(req);
                    case 6: return WriteSingle(req);
                    case 16: return WriteMultiple(req);
                    case 65: return Fun65(req, rtu);
                    default: return Exception(req, ExIllegalFunction);
                }
            }
        }

        private static byte[] Exception(byte[] req, byte code)
        {
            return new byte[] { req[0], (byte)(req[1] | 0x80), code };
        }

        private static int Word(byte[] buf, int offset)
        {
            return (buf[offset] << 8) | buf[offset + 1];
        }

        private byte[] ReadHolding(byte[] req)
        {
            if (req.Length < 6)
                return Exception(req, ExIllegalValue);
            int addr = Word(req, 2), count = Word(req, 4);
            if (count < 1 || count > 125)
                return Exception(req, ExIllegalValue);
            if (addr + count > Registers.Length)
                return Exception(req, ExIllegalAddress);
            var resp = new byte[3 + count * 2];
            resp[0] = req[0];
            resp[1] = req[1];
            resp[2] = (byte)(count * 2);
            for (int i = 0; i < count; i++)
            {
                resp[3 + i * 2] = (byte)(Registers[addr + i] >> 8);
                resp[4 + i * 2] = (byte)Registers[addr + i];
            }
            return resp;
        }

        private byte[] WriteSingle(byte[] req)
        {
            if (req.Length < 6)
                return Exception(req, ExIllegalValue);
            Registers[Word(req, 2)] = (ushort)Word(req, 4);
            return req.Take(6).ToArray();
        }

        private byte[] WriteMultiple(byte[] req)
        {
            if (req.Length < 7)
                return Exception(req, ExIllegalValue);
            int addr = Word(req, 2), count = Word(req, 4);
            if (count < 1 || count > 123 || req[6] != count * 2 || req.Length < 7 + count * 2)
                return Exception(req, ExIllegalValue);
            if (addr + count > Registers.Length)
                return Exception(req, ExIllegalAddress);
            for (int i = 0; i < count; i++)
                Registers[addr + i] = (ushort)Word(req, 7 + i * 2);
            return req.Take(6).ToArray();
        }

        /// <summary>
        /// User function 65: request [addr, 65, subfunction, 0, n, n data bytes]; reply
        /// [addr, 65, subfunction, len high, len low, status, data] where len counts the status
        /// and the data.
        /// </summary>
        private byte[] Fun65(byte[] req, bool rtu)
        {
            if (req.Length < 5 || req.Length < 5 + req[4])
                return Exception(req, ExIllegalValue);
            byte sub = req[2];
            byte[] data = req.Skip(5).Take(req[4]).ToArray();
            byte[] answer = Subfunction(sub, data);
            return Fun65Reply(req, answer == null ? Fun65Error : (byte)0, answer ?? new byte[0]);
        }

        private static byte[] Fun65Reply(byte[] req, byte status, byte[] data)
        {
            int len = data.Length + 1;
            var resp = new byte[6 + data.Length];
            resp[0] = req[0];
            resp[1] = req[1];
            resp[2] = req[2];
            resp[3] = (byte)(len >> 8);
            resp[4] = (byte)len;
            resp[5] = status;
            Array.Copy(data, 0, resp, 6, data.Length);
            return resp;
        }

        /// <summary>
        /// The data of a subfunction's answer, or null for the error status.
        /// </summary>
        private byte[] Subfunction(byte sub, byte[] data)
        {
            switch (sub)
            {
                default: return null;
            }
        }
    }
}
