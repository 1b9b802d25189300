// Stand-in for an IRIS device: the real device cannot be had here. It keeps a bank of 65536
// holding registers and serves it as a Modbus server on 127.0.0.1 (Modbus TCP) and, when given a
// serial device (e.g. one end of a socat pty pair), as Modbus RTU. Every answer is computed from
// the request and the stand-in's own state.
//
//   IrisDeviceStub [--tcp PORT] [--serial PATH] [--baud N] [--addr N] [--id N] [--sn N]
//                  [--base N] [--regs FILE] [--files DIR]
//
// --id sets the model id at register 0x100 and --sn the serial number at 0x101..0x102 (low word
// first, as the device keeps 32-bit values), both shifted by --base (0 or 0xB000). --regs is a text file of lines
// "ADDR VALUE [VALUE ...]" (decimal or 0x-hex, '#' starts a comment) that fill registers from ADDR
// on. Numbers may be written in decimal or 0x-hex. --files is the folder of the device's file
// store: user function 65 opens, reads and writes its files, takes its oscillograms from OSC/N.osc
// (N: the oscillogram's number) and applies the project uploaded to PRJ/project.bin.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace IrisDeviceStub
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var stub = Start(args);
            if (stub == null)
            {
                Console.Error.WriteLine("usage: IrisDeviceStub [--tcp PORT] [--serial PATH] [--baud N] [--addr N] [--id N] [--sn N] [--base N] [--regs FILE] [--files DIR]");
                return 2;
            }
            if (stub.Tcp != null)
                Console.WriteLine($"Modbus TCP on 127.0.0.1:{stub.Tcp.Port}");
            if (stub.Rtu != null)
                Console.WriteLine($"Modbus RTU on {stub.Rtu.Path}");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public class Stub
        {
            public Device Device;
            public TcpServer Tcp;
            public RtuServer Rtu;
        }

        /// <summary>
        /// Builds the device from the options and starts its servers in the background; null when
        /// no server is asked for.
        /// </summary>
        public static Stub Start(string[] args)
        {
            var opts = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
                opts[args[i].TrimStart('-')] = args[i + 1];

            var stub = new Stub { Device = new Device(opts.TryGetValue("addr", out var a) ? (byte)ParseNumber(a) : (byte)1) };
            var registers = stub.Device.Registers;
            int baseAddr = opts.TryGetValue("base", out var b) ? ParseNumber(b) : 0;
            if (opts.TryGetValue("id", out var id))
                registers[baseAddr + 0x100] = (ushort)ParseNumber(id);
            if (opts.TryGetValue("sn", out var sn))
            {
                uint num = (uint)ParseNumber(sn);
                registers[baseAddr + 0x101] = (ushort)num;
                registers[baseAddr + 0x102] = (ushort)(num >> 16);
            }
            if (opts.TryGetValue("regs", out var regs))
                stub.Device.LoadRegisters(regs);
            if (opts.TryGetValue("files", out var files))
                stub.Device.Files = Path.GetFullPath(files);

            if (opts.TryGetValue("tcp", out var port))
            {
                stub.Tcp = new TcpServer(stub.Device, ParseNumber(port));
                Run(stub.Tcp.Run);
            }
            if (opts.TryGetValue("serial", out var path))
            {
                stub.Rtu = new RtuServer(stub.Device, path, opts.TryGetValue("baud", out var baud) ? ParseNumber(baud) : 115200);
                Run(stub.Rtu.Run);
            }
            return stub.Tcp == null && stub.Rtu == null ? null : stub;
        }

        public static int ParseNumber(string s)
        {
            s = s.Trim();
            return s.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? int.Parse(s.Substring(2), NumberStyles.HexNumber)
                : int.Parse(s);
        }

        private static void Run(ThreadStart run)
        {
            new Thread(run) { IsBackground = true }.Start();
        }
    }
}
