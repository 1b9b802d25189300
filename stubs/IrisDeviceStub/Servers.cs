// Stand-in for an IRIS device: the Modbus TCP and Modbus RTU servers in front of its bank.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace IrisDeviceStub
{
    public class TcpServer
    {
        private readonly Device device;
        private readonly TcpListener listener;
        private readonly List<TcpClient> clients = new List<TcpClient>();

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public TcpServer(Device device, int port)
        {
            this.device = device;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (clients)
                clients.ForEach(c => c.Close());
        }

        public void Run()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception e) when (e is SocketException || e is InvalidOperationException)
                {
                    return; // stopped
                }
                lock (clients)
                    clients.Add(client);
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                var header = new byte[6];
                try
                {
                    var stream = client.GetStream();
                    while (ReadAll(stream, header))
                    {
                        var pdu = new byte[(header[4] << 8) | header[5]];
                        if (!ReadAll(stream, pdu))
                            return;
                        var resp = device.Handle(pdu, false);
                        if (resp == null)
                            continue;
                        var frame = new byte[6 + resp.Length];
                        Array.Copy(header, frame, 4);
                        frame[4] = (byte)(resp.Length >> 8);
                        frame[5] = (byte)resp.Length;
                        Array.Copy(resp, 0, frame, 6, resp.Length);
                        stream.Write(frame, 0, frame.Length);
                    }
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
            }
        }

        private static bool ReadAll(Stream stream, byte[] buf)
        {
            for (int done = 0; done < buf.Length;)
            {
                int n = stream.Read(buf, done, buf.Length - done);
                if (n == 0)
                    return false;
                done += n;
            }
            return true;
        }
    }

    public class RtuServer
    {
        /// <summary>Silence that ends a frame that could not be recognised.</summary>
        private const int GapMs = 50;

        private readonly Device device;
        private readonly SerialPort port;
        public readonly string Path;

        public RtuServer(Device device, string path, int baud)
        {
            this.device = device;
            Path = path;
            port = new SerialPort(path, baud) { ReadTimeout = GapMs };
            port.Open();
        }

        public void Stop()
        {
            port.Close();
        }

        public void Run()
        {
            var buf = new List<byte>();
            var chunk = new byte[512];
            while (port.IsOpen)
            {
                int n;
                try
                {
                    n = port.Read(chunk, 0, chunk.Length);
                }
                catch (TimeoutException)
                {
                    buf.Clear(); // silence: whatever is left is no frame
                    continue;
                }
                catch (Exception e) when (e is ObjectDisposedException || e is InvalidOperationException || e is System.IO.IOException)
                {
                    return; // stopped
                }
                for (int i = 0; i < n; i++)
                    buf.Add(chunk[i]);

                int len = FrameLength(buf);
                if (len < 0 || buf.Count < len)
                    continue;
                var frame = buf.GetRange(0, len).ToArray();
                buf.RemoveRange(0, len);
                if (Crc16(frame, len - 2) != (frame[len - 2] | (frame[len - 1] << 8)))
                    continue; // a device does not answer a frame with a bad CRC
                var resp = device.Handle(frame[..(len - 2)], true);
                if (resp == null)
                    continue;
                var outFrame = new byte[resp.Length + 2];
                Array.Copy(resp, outFrame, resp.Length);
                ushort crc = Crc16(outFrame, resp.Length);
                outFrame[resp.Length] = (byte)crc;
                outFrame[resp.Length + 1] = (byte)(crc >> 8);
                port.Write(outFrame, 0, outFrame.Length);
            }
        }

        /// <summary>
        /// Length of the frame at the start of buf with its CRC, -1 while it is not yet known.
        /// Functions other than 16 and 65 take the 8-byte form of requests 3 and 6.
        /// </summary>
        private static int FrameLength(List<byte> buf)
        {
            if (buf.Count < 2)
                return -1;
            switch (buf[1])
            {
                case 16: return buf.Count < 7 ? -1 : 9 + buf[6];
                case 65: return buf.Count < 5 ? -1 : 7 + buf[4];
                default: return 8;
            }
        }

        public static ushort Crc16(byte[] buf, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= buf[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (ushort)(((crc & 1) != 0) ? ((crc >> 1) ^ 0xA001) : (crc >> 1));
            }
            return crc;
        }
    }
}
