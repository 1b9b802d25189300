// Stand-in for an IRIS device: its register bank and the Modbus functions it answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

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

        /// <summary>Data bytes that one reply frame of function 65 holds after its status.</summary>
        private const int MaxFun65Data = 248;

        public readonly ushort[] Registers = new ushort[65536];
        public readonly byte Address;
        /// <summary>Folder of the device's file store (its root is "/"); null: no store.</summary>
        public string Files;
        /// <summary>The project last applied with subfunction 36.</summary>
        public byte[] AppliedProject;
        private readonly object sync = new object();
        private readonly Dictionary<byte, string> openFiles = new Dictionary<byte, string>();
        private readonly byte[][] portSettings = new byte[2][];
        private byte[] longReply;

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
        /// and the data. An answer longer than one frame holds goes out over RTU as a long reply:
        /// status 0x80, the whole length (4 bytes, low first) and its first 244 bytes; the client
        /// fetches the rest with subfunction 0xF1.
        /// </summary>
        private byte[] Fun65(byte[] req, bool rtu)
        {
            if (req.Length < 5 || req.Length < 5 + req[4])
                return Exception(req, ExIllegalValue);
            byte sub = req[2];
            byte[] data = req.Skip(5).Take(req[4]).ToArray();
            byte[] answer = sub == 0xF1 && rtu ? LongReplyPart(data) : Subfunction(sub, data);
            if (answer == null || (answer.Length > MaxFun65Data && !rtu))
                return Fun65Reply(req, Fun65Error, new byte[0]);
            if (answer.Length > MaxFun65Data)
            {
                longReply = answer;
                return Fun65Reply(req, 0x80, BitConverter.GetBytes(answer.Length).Concat(answer.Take(244)).ToArray());
            }
            return Fun65Reply(req, 0, answer);
        }

        /// <summary>
        /// [offset (4 bytes, low first), n] gives [offset, n bytes of the long reply]; no data ends it.
        /// </summary>
        private byte[] LongReplyPart(byte[] data)
        {
            if (longReply == null)
                return null;
            if (data.Length == 0)
            {
                longReply = null;
                return new byte[0];
            }
            if (data.Length < 5)
                return null;
            int offset = BitConverter.ToInt32(data, 0);
            if (offset < 0 || offset >= longReply.Length)
                return null;
            return data.Take(4).Concat(longReply.Skip(offset).Take(data[4])).ToArray();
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
                case 21: return Files == null ? null : Word(Oscillograms().Length);
                case 22: return Files == null || data.Length < 4 ? null : OscillogramRecords(data);
                case 31: return Files == null || data.Length < 2 ? null : OpenFile(data);
                case 32: return data.Length < 5 ? null : WriteFile(data);
                case 33: return data.Length < 6 ? null : ReadFile(data);
                case 34: return data.Length < 1 || !openFiles.Remove(data[0]) ? null : new[] { data[0] };
                case 36: return Files == null || !File.Exists(DevicePath("/PRJ/project.bin")) ? null : ApplyProject(data);
                case 0xFA: return data.Length < 1 ? null : PortSettings(data[0]);
                case 0xFB: return data.Length < 1 ? null : SetPortSettings(data);
                case 0xFE: return DeviceInfo(data);
                default: return null;
            }
        }

        private static byte[] Word(int value)
        {
            return new[] { (byte)(value >> 8), (byte)value };
        }

        private string DevicePath(string path)
        {
            return Path.Combine(Files, path.TrimStart('/'));
        }

        /// <summary>
        /// Oscillograms are the files OSC/N.osc of the store, in the order of their numbers N.
        /// </summary>
        private FileInfo[] Oscillograms()
        {
            var dir = new DirectoryInfo(DevicePath("/OSC"));
            if (!dir.Exists)
                return new FileInfo[0];
            return dir.GetFiles("*.osc")
                .Where(f => ushort.TryParse(Path.GetFileNameWithoutExtension(f.Name), out _))
                .OrderBy(f => ushort.Parse(Path.GetFileNameWithoutExtension(f.Name))).ToArray();
        }

        /// <summary>
        /// [first (2 bytes, low first), count (2 bytes)] gives a 21-byte record for each of those
        /// oscillograms that exists: time (ms since 1970, 8 bytes, low first), duration in 0.1 ms
        /// (4), size (4), start reason (1), number (2, high first), 2 spare. The stand-in keeps no
        /// duration or reason: they are 0 (manual start).
        /// </summary>
        private byte[] OscillogramRecords(byte[] data)
        {
            int first = BitConverter.ToUInt16(data, 0), count = BitConverter.ToUInt16(data, 2);
            var records = new MemoryStream();
            foreach (var file in Oscillograms().Skip(first).Take(count))
            {
                var record = new byte[21];
                BitConverter.GetBytes((ulong)new DateTimeOffset(file.LastWriteTimeUtc).ToUnixTimeMilliseconds()).CopyTo(record, 0);
                BitConverter.GetBytes((uint)file.Length).CopyTo(record, 12);
                Word(ushort.Parse(Path.GetFileNameWithoutExtension(file.Name))).CopyTo(record, 17);
                records.Write(record, 0, record.Length);
            }
            return records.ToArray();
        }

        /// <summary>
        /// [mode, path, 0]: an existing file opens in any mode; a missing one is made only in mode
        /// 0. Answer: [id, size (4 bytes, low first), time (ms since 1970, 8 bytes, low first)].
        /// </summary>
        private byte[] OpenFile(byte[] data)
        {
            string path = DevicePath(Encoding.ASCII.GetString(data, 1, data.Length - 1).TrimEnd('\0'));
            if (!File.Exists(path))
            {
                if (data[0] != 0)
                    return null;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, new byte[0]);
            }
            byte id = 1;
            while (openFiles.ContainsKey(id))
                id++;
            openFiles[id] = path;
            var file = new FileInfo(path);
            return new[] { id }.Concat(BitConverter.GetBytes((uint)file.Length))
                .Concat(BitConverter.GetBytes(new DateTimeOffset(file.LastWriteTimeUtc).ToUnixTimeMilliseconds())).ToArray();
        }

        /// <summary>
        /// [id, offset (4 bytes, low first), data]: the file is written sequentially, so it ends
        /// after this block. Answer: [id, offset (4 bytes, high first), length].
        /// </summary>
        private byte[] WriteFile(byte[] data)
        {
            if (!openFiles.TryGetValue(data[0], out var path))
                return null;
            int offset = BitConverter.ToInt32(data, 1);
            using (var file = new FileStream(path, FileMode.Open, FileAccess.Write))
            {
                if (offset < 0 || offset > file.Length)
                    return null;
                file.SetLength(offset);
                file.Seek(offset, SeekOrigin.Begin);
                file.Write(data, 5, data.Length - 5);
            }
            return new[] { data[0], (byte)(offset >> 24), (byte)(offset >> 16), (byte)(offset >> 8), (byte)offset, (byte)(data.Length - 5) };
        }

        /// <summary>
        /// [id, offset (4 bytes, low first), n]: answer [id, offset as sent, n bytes of the file].
        /// </summary>
        private byte[] ReadFile(byte[] data)
        {
            if (!openFiles.TryGetValue(data[0], out var path))
                return null;
            int offset = BitConverter.ToInt32(data, 1);
            byte[] content = File.ReadAllBytes(path);
            if (offset < 0 || offset + data[5] > content.Length)
                return null;
            return data.Take(5).Concat(content.Skip(offset).Take(data[5])).ToArray();
        }

        /// <summary>
        /// Applies the uploaded project: it becomes the one the device runs.
        /// </summary>
        private byte[] ApplyProject(byte[] data)
        {
            AppliedProject = File.ReadAllBytes(DevicePath("/PRJ/project.bin"));
            return data.Take(1).ToArray();
        }

        /// <summary>
        /// Port settings as last written with 0xFB: [port, parameters...]; port 0 is RS-485, 1 USB.
        /// Until then: the port and the unit address.
        /// </summary>
        private byte[] PortSettings(byte port)
        {
            return port > 1 ? null : portSettings[port] ?? new[] { port, Address };
        }

        private byte[] SetPortSettings(byte[] data)
        {
            if (data[0] > 1)
                return null;
            portSettings[data[0]] = data;
            return data;
        }

        /// <summary>
        /// [code...]: for each code, [code, length, value]. 0: model id (2 bytes, high first),
        /// 1: serial number (4 bytes, low first), 2: unit address (1), 3: number of oscillograms
        /// (2, high first). An unknown code is an error.
        /// </summary>
        private byte[] DeviceInfo(byte[] codes)
        {
            var info = new MemoryStream();
            foreach (byte code in codes)
            {
                byte[] value;
                switch (code)
                {
                    case 0: value = Word(Registers[0x100]); break;
                    case 1: value = Word(Registers[0x101]).Reverse().Concat(Word(Registers[0x102]).Reverse()).ToArray(); break;
                    case 2: value = new[] { Address }; break;
                    case 3: value = Word(Files == null ? 0 : Oscillograms().Length); break;
                    default: return null;
                }
                info.WriteByte(code);
                info.WriteByte((byte)value.Length);
                info.Write(value, 0, value.Length);
            }
            return info.ToArray();
        }
    }
}
