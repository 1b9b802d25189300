using System;

namespace Modbus.Utility
{
    /// <summary>
    /// Разбор и сборка чисел в ответах устройства.
    /// Регистры Modbus идут старшим байтом вперёд, многорегистровые числа — младшим словом вперёд
    /// (первый регистр — младшая половина, как у float в GetAOSAdc; уставка в один регистр
    /// поэтому пишется первым словом из GetDWord).
    /// Формы *Ind читают числа из байтовых блоков функции 65 (записи осциллограмм, сведения о файле,
    /// длина длинного ответа), где число лежит младшим байтом вперёд; GetByte собирает их так же.
    /// </summary>
    public static class Convert
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static ushort GetWord(byte high, byte low)
        {
            return (ushort)((high << 8) | low);
        }

        public static ushort GetWord(byte[] buf, int offset)
        {
            return GetWord(buf[offset], buf[offset + 1]);
        }

        public static ushort GetWordInv(byte[] buf, int offset)
        {
            return GetWord(buf[offset + 1], buf[offset]);
        }

        public static int GetDWord(byte[] buf, int offset)
        {
            return GetWord(buf, offset) | (GetWord(buf, offset + 2) << 16);
        }

        /// <summary>
        /// Два регистра числа, младший первым.
        /// </summary>
        public static ushort[] GetDWord(int value)
        {
            return GetWords(value);
        }

        public static uint GetDWordInd(byte[] buf, int offset)
        {
            return BitConverter.ToUInt32(buf, offset);
        }

        /// <summary>
        /// Два регистра числа с плавающей точкой, младший первым (как читает GetFloat).
        /// </summary>
        public static ushort[] GetDWord(float value)
        {
            return GetWords(BitConverter.SingleToInt32Bits(value));
        }

        public static ulong GetDDWord(byte[] buf, int offset)
        {
            return (uint)GetDWord(buf, offset) | ((ulong)(uint)GetDWord(buf, offset + 4) << 32);
        }

        public static ulong GetDDWordInd(byte[] buf, int offset)
        {
            return BitConverter.ToUInt64(buf, offset);
        }

        public static float GetFloat(byte[] buf, int offset)
        {
            return BitConverter.Int32BitsToSingle(GetDWord(buf, offset));
        }

        /// <summary>
        /// Четыре байта числа в прямом порядке (младший первым), как номера и смещения в запросах
        /// функции 65; для числа до 65535 первые два байта — само число.
        /// </summary>
        public static byte[] GetByte(int value)
        {
            return BitConverter.GetBytes(value);
        }

        /// <summary>
        /// Меняет местами байты каждого регистра: после этого бит i лежит в байте i / 8. Без ответа (null) — null.
        /// </summary>
        public static byte[] GetByteModbus(byte[] buf)
        {
            if (buf == null)
                return null;
            byte[] res = (byte[])buf.Clone();
            for (int i = 0; i + 1 < res.Length; i += 2)
            {
                res[i] = buf[i + 1];
                res[i + 1] = buf[i];
            }
            return res;
        }

        /// <summary>
        /// Два регистра числа, младший первым.
        /// </summary>
        public static ushort[] GetWords(long value)
        {
            return new[] { (ushort)value, (ushort)(value >> 16) };
        }

        /// <summary>
        /// Время в миллисекундах от 1970-01-01 (UTC).
        /// </summary>
        public static DateTime FromUnixTime(ulong milliseconds)
        {
            return UnixEpoch.AddMilliseconds(milliseconds);
        }

        /// <summary>
        /// Время в секундах от 1970-01-01 (UTC).
        /// </summary>
        public static DateTime FromUnixTimeSec(ulong seconds)
        {
            return UnixEpoch.AddSeconds(seconds);
        }
    }
}
