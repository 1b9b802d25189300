/*
 * Holds an id byte, a size and a timestamp for one file. The byte-array constructor fills only the
 * id (byte 0) and the size (bytes 1–4), and only when at least 13 bytes are given; otherwise all
 * fields keep their defaults.
 */
using Modbus.Utility;
using System;
using Convert = Modbus.Utility.Convert;

namespace Modbus.MemoryMap.MemoryMapDevice
{
    public class FileInfomations
    {
        public byte id;
        public uint sizeFile;
        public DateTime dateTimeFile;

        public FileInfomations()
        {

        }

        public FileInfomations(byte[] data)
        {
            if (data != null && data.Length >= 13)
            {
                id = data[0];
                sizeFile = (uint)Convert.GetDWordInd(data, 1);
            }
        }

        public FileInfomations(byte id, uint sizeFile, DateTime dateTimeFile)
        {
            this.id = id;
            this.sizeFile = sizeFile;
            this.dateTimeFile = dateTimeFile;
        }
    }
}
