namespace Modbus.Utility
{
    public static class Crc
    {
        /// <summary>
        /// CRC-16 Modbus RTU (начальное 0xFFFF, полином 0xA001) первых length байт; в кадр идёт младшим байтом вперёд.
        /// </summary>
        public static ushort crc16(byte[] buf, uint length)
        {
            ushort crc = 0xFFFF;
            for (uint i = 0; i < length; i++)
            {
                crc ^= buf[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (ushort)(((crc & 1) != 0) ? ((crc >> 1) ^ 0xA001) : (crc >> 1));
            }
            return crc;
        }
    }
}
