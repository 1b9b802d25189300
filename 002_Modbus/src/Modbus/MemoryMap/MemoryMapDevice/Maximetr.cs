/*
 * Parses one maximum record from a byte buffer: two floats followed by a Unix-seconds timestamp,
 * read at a caller-given offset.
 */
using Modbus.Utility;
using System;
using Convert = Modbus.Utility.Convert;

namespace Modbus.MemoryMap.MemoryMapDevice
{
    public class Maximetr
    {
        /// <summary>
        /// The record size the constructor requires to be available from the offset before it reads
        /// anything.
        /// </summary>
        public const uint CountByteMaxim = 16;

        public float primaryVal;
        public float secondaryVal;
        public DateTime dateTime;

        public Maximetr(byte[] data, int offset)
        {
            // Fewer than 16 bytes from offset leave both values at 0 and dateTime at
            // DateTime.MinValue.
            if (data.Length - offset >= CountByteMaxim)
            {
                // The secondary value comes first in the buffer and the primary value second, each
                // taking 4 bytes.
                secondaryVal = Convert.GetFloat(data, offset);
                offset += 4;
                primaryVal = Convert.GetFloat(data, offset);

                offset += 4;
                // The timestamp starts 8 bytes after the original offset and is read as seconds.
                var sec = Convert.GetDDWord(data, offset);
                dateTime = Convert.FromUnixTimeSec(sec);
            }
        }
    }
}
