using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using IrisDeviceStub;
using IrisTransport;

namespace Iris.Tests
{
    /// <summary>
    /// Starts the device stand-in inside the test run: over TCP on a free port, or over RTU on one
    /// end of a socat pty pair whose other end the test uses.
    /// </summary>
    public sealed class DeviceStub : IDisposable
    {
        public Program.Stub Stub;
        public string ClientPort;
        private Process socat;
        private string dir;

        public ushort[] Registers => Stub.Device.Registers;

        public static DeviceStub Tcp(params string[] args)
        {
            var d = new DeviceStub();
            // Port 0 lets the listener take any free port, and Tcp.Port reads back the one that
            // was bound. Start returns a non-null Stub here because a server is requested.
            d.Stub = Program.Start(Concat(args, "--tcp", "0"));
            d.ClientPort = "127.0.0.1:" + d.Stub.Tcp.Port;
            return d;
        }

        public static DeviceStub Rtu(params string[] args)
        {
            var d = new DeviceStub();
            string device = d.StartSocat();
            d.Stub = Program.Start(Concat(args, "--serial", device));
            return d;
        }

        /// <summary>
        /// Makes a pty pair and returns the device's end; ClientPort is the other one.
        /// </summary>
        public string StartSocat()
        {
            dir = Directory.CreateTempSubdirectory("iris-pty").FullName;
            string device = Path.Combine(dir, "device");
            ClientPort = Path.Combine(dir, "client");
            socat = Process.Start(new ProcessStartInfo("socat",
                $"pty,raw,echo=0,link={device} pty,raw,echo=0,link={ClientPort}") { UseShellExecute = false });
            // Waits at most 100 × 50 ms = 5 s for socat to create both links, then returns the
            // path whether or not they exist.
            for (int i = 0; i < 100 && !(File.Exists(device) && File.Exists(ClientPort)); i++)
                Thread.Sleep(50);
            return device;
        }

        public ITransport Transport()
        {
            int colon = ClientPort.IndexOf(':');
            // Only the TCP form "host:port" has a colon after its first character, so a pty path
            // under the temporary folder takes the serial branch.
            ITransport t = colon > 0
                ? new TcpTransport(ClientPort.Substring(0, colon), int.Parse(ClientPort.Substring(colon + 1)))
                : new SerialTransport(new System.IO.Ports.SerialPort(ClientPort, 115200) { ReadTimeout = 500, WriteTimeout = 500 });
            t.Connect();
            return t;
        }

        private static string[] Concat(string[] args, params string[] more)
        {
            var all = new string[args.Length + more.Length];
            args.CopyTo(all, 0);
            more.CopyTo(all, args.Length);
            return all;
        }

        public void Dispose()
        {
            // The null checks are needed because a DeviceStub used only for StartSocat, as in the
            // bad-CRC test, has no Stub.
            Stub?.Tcp?.Stop();
            Stub?.Rtu?.Stop();
            if (socat != null && !socat.HasExited)
                socat.Kill();
            socat?.WaitForExit();
            // The folder holds socat's two links. Setting dir to null afterwards keeps a second
            // Dispose from deleting it again.
            if (dir != null)
                Directory.Delete(dir, true);
            dir = null;
        }
    }
}
