/*
 * Implements ITransport over a TcpClient to ip:port. Connect always starts from a fresh client and
 * gives the new stream the stored read timeout. Read treats a timeout or a closed connection as
 * the end of data and returns how many bytes arrived.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace IrisTransport
{
    /// <summary>
    /// Канал через TCP (Modbus TCP).
    /// </summary>
    public class TcpTransport : ITransport
    {
        private const int ConnectTimeoutMs = 2000;

        private readonly string ip;
        private readonly int port;
        private TcpClient client;
        private NetworkStream stream;
        /// <summary>
        /// Kept in a field so that a timeout set before Connect still reaches the stream that
        /// Connect creates.
        /// </summary>
        private int readTimeoutMs = 500;

        public TcpTransport(string ip, int port)
        {
            this.ip = ip;
            this.port = port;
        }

        public TransportType Type { get { return TransportType.TYPE_ETH; } }

        public bool Connect()
        {
            // Drops any previous client first, so repeated Connect calls do not leave an earlier
            // socket open.
            Disconnect();
            try
            {
                client = new TcpClient();
                // Wait gives up after 2000 ms and returns false. A refused or failed connection
                // makes Wait throw instead, and the catch below turns that into false.
                if (!client.ConnectAsync(ip, port).Wait(ConnectTimeoutMs) || !client.Connected)
                {
                    Disconnect();
                    return false;
                }
                stream = client.GetStream();
                stream.ReadTimeout = readTimeoutMs;
                return true;
            }
            catch (Exception)
            {
                Disconnect();
                return false;
            }
        }

        public void Disconnect()
        {
            stream = null;
            client?.Close();
            client = null;
        }

        public bool IsConnected()
        {
            return client != null && client.Connected;
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            int done = 0;
            try
            {
                while (done < count)
                {
                    // A read timeout surfaces from NetworkStream as IOException, which is caught
                    // after the loop, so the method returns the bytes read so far.
                    int n = stream.Read(buffer, offset + done, count - done);
                    // A zero-byte read means the peer closed the connection. The transport
                    // disconnects itself, so IsConnected then returns false and Connect must be
                    // called again.
                    if (n == 0)
                    {
                        // Устройство закрыло соединение.
                        Disconnect();
                        break;
                    }
                    done += n;
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            return done;
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            stream.Write(buffer, offset, count);
        }

        public void DiscardInBuf()
        {
            byte[] trash = new byte[256];
            // Drops only bytes that have already arrived, 256 at a time; data still in transit
            // arrives later.
            while (stream != null && stream.DataAvailable)
                stream.Read(trash, 0, trash.Length);
        }

        public void setReadTimeout(int timeoutMs)
        {
            readTimeoutMs = timeoutMs;
            if (stream != null)
                stream.ReadTimeout = timeoutMs;
        }

        public override string ToString()
        {
            return ip + ":" + port;
        }
    }
}
