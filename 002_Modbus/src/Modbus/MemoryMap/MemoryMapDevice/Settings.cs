namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Класс Settings. Параметры : Делитель, Минимум, Максимум, Шаг, Адрес в памяти МБ
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// Конструктор с 4мя параметрами
        /// </summary>
        /// <param name="addrMb">Адрес в памяти МБ</param>
        /// <param name="min">Минимум</param>
        /// <param name="max">Максимум</param>
        /// <param name="step">Шаг</param>
        /// <param name="divider">Делитель</param>
        public Settings(ushort addrMb, int min, int max, uint step, uint divider = 1)
        {
            // Divider defaults to 1, so an unscaled setting needs only address, limits and step.
            // Min and Max are signed but Step and Divider are unsigned, so only the limits can be
            // negative. Nothing here checks that Min does not exceed Max or that Step or Divider
            // is non-zero.
            Divider = divider;
            Min = min;
            Max = max;
            Step = step;
            AddrMb = addrMb;
        }

        /// <summary>
        ///  Делитель
        /// </summary>
        public uint Divider { get; set; }

        /// <summary>
        /// Минимум
        /// </summary>
        public int Min { get; set; }

        /// <summary>
        /// Максимум
        /// </summary>
        public int Max { get; set; }

        /// <summary>
        ///  Шаг
        /// </summary>
        public uint Step { get; set; }

        /// <summary>
        ///  Адрес в памяти МБ
        /// </summary>
        public ushort AddrMb { get; set; }
    }
}
