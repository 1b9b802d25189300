/*
 * Adapts a caller-supplied SerialPort to ITransport. Port name, speed and framing are set outside
 * this class, which only opens, closes, reads and writes the port, and a read timeout becomes a
 * short byte count rather than an error.
 */
using System;
using System.IO.Ports;

namespace IrisTransport
{
    /// <summary>
    /// Канал через последовательный порт (Modbus RTU).
    /// </summary>
    public class SerialTransport : ITransport
    {
        /// <summary>
        /// Public and shared with the caller; setReadTimeout and ToString act on this same object.
        /// </summary>
        public SerialPort serialPort;

        public SerialTransport(SerialPort serialPort)
        {
            this.serialPort = serialPort;
        }

        public TransportType Type { get { return TransportType.TYPE_SERIAL; } }

        /// <summary>
        /// A failed Open returns false instead of throwing, and a port that is already open is left
        /// as it is.
        /// </summary>
        public bool Connect()
        {
            try
            {
                if (!serialPort.IsOpen)
                    serialPort.Open();
            }
            catch (Exception)
            {
                return false;
            }
            return serialPort.IsOpen;
        }

        public void Disconnect()
        {
            try
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
            }
            catch (Exception) { }
        }

        public bool IsConnected()
        {
            return serialPort.IsOpen;
        }

        /// <summary>
        /// SerialPort.Read returns once any bytes are available, so the loop gathers them in chunks
        /// until count is reached. A TimeoutException ends the loop early: with count 8, if 5 bytes
        /// arrive and then the line goes silent, the method returns 5.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            int done = 0;
            try
            {
                while (done < count)
                    done += serialPort.Read(buffer, offset + done, count - done);
            }
            catch (TimeoutException) { }
            return done;
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            serialPort.Write(buffer, offset, count);
        }

        public void DiscardInBuf()
        {
            serialPort.DiscardInBuffer();
        }

        public void setReadTimeout(int timeoutMs)
        {
            serialPort.ReadTimeout = timeoutMs;
        }

        public override string ToString()
        {
            return serialPort.PortName;
        }
    }
}
