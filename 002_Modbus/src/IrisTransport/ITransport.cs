namespace IrisTransport
{
    /// <summary>
    /// Вид канала связи с устройством.
    /// </summary>
    public enum TransportType
    {
        TYPE_SERIAL,
        TYPE_ETH
    }

    /// <summary>
    /// Канал обмена байтами с устройством: последовательный порт (Modbus RTU) или TCP (Modbus TCP).
    /// </summary>
    public interface ITransport
    {
        TransportType Type { get; }

        /// <summary>
        /// Открывает канал; true, если он открыт.
        /// </summary>
        bool Connect();

        void Disconnect();

        bool IsConnected();

        /// <summary>
        /// Читает до count байт, пока они приходят в пределах таймаута чтения; возвращает число прочитанных.
        /// </summary>
        int Read(byte[] buffer, int offset, int count);

        void Write(byte[] buffer, int offset, int count);

        /// <summary>
        /// Отбрасывает уже принятые и не прочитанные байты.
        /// </summary>
        void DiscardInBuf();

        void setReadTimeout(int timeoutMs);
    }
}
