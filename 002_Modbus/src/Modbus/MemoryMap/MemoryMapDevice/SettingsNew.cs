using System.Collections.Generic;

namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Класс Settings. Параметры : Делитель, Минимум, Максимум, Шаг, Адрес в памяти МБ
    /// </summary>
    public class SettingsNew
    {
        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="addrMb">Адрес в памяти МБ</param>
        /// <param name="min">Минимум</param>
        /// <param name="max">Максимум</param>
        /// <param name="step">Шаг</param>
        /// <param name="divider">Делитель</param>
        public SettingsNew(ushort addrMb, double min, double max, uint step = 1, uint divider = 1)
        {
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
        public double Min { get; set; }

        /// <summary>
        /// Максимум
        /// </summary>
        public double Max { get; set; }

        /// <summary>
        /// Целая часть минимума, умноженная на делитель
        /// </summary>
        public double MinInInt
        {
            get
            {
                // The cast truncates Min toward zero before scaling. Min 2.75 with Divider 10
                // gives 20, not 27.5, and Min -1.5 gives -10. Because int times uint is computed
                // as long, a negative Min stays negative.
                return (int)Min * Divider;
            }
            // Assigned values are discarded, so this property always reflects Min and Divider.
            set
            { }
        }

        /// <summary>
        /// Целая часть максимума, умноженная на делитель
        /// </summary>
        public double MaxInInt
        {
            get
            {
                // Same truncation as MinInInt. Max 99.9 with Divider 10 gives 990, not 999.
                return (int)Max * Divider;
            }
            set
            { }
        }


        /// <summary>
        ///  Шаг
        /// </summary>
        public uint Step { get; set; }

        /// <summary>
        ///  Адрес в памяти МБ
        /// </summary>
        public ushort AddrMb { get; set; }

        /// <summary>
        /// Диапазоны минимального и максимального значений в виде [min1, max1], [min2, max2]
        /// </summary>
        public List<int> minMaxRanges;

        /// <summary>
        /// Уровень доступа при записи
        /// </summary>
        public uint accessWriteLevel { get; set; } = 1;

        /// <summary>
        /// Уровень доступа при чтении
        /// </summary>
        public uint accessReadLevel { get; set; }

        /// <summary>
        /// id Группового параметра
        /// </summary>
        public int groupID { get; set; } = -1;

        /// <summary>
        /// послойний размер в байтах
        /// </summary>
        public uint byteSize { get; set; } = 2;

        /// <summary>
        /// количество бит в слове в битовой маске
        /// </summary>
        public int NumBit { get; set; }

        /// <summary>
        /// Информация о размерности параметра
        /// </summary>
        public string Dimension { get; set; } = "";

        /// <summary>
        /// Информация о перечислениях параметра
        /// </summary>
        public string[] ParamForCB;

        /// <summary>
        /// строка, выводимая до описания параметра
        /// </summary>
        public string DopTexBefore { get; set; } = "";

        /// <summary>
        /// Тэг (имя свойства) параметра
        /// </summary>
        public string LongName { get; set; } = "";

        /// <summary>
        /// Имя параметра для подстановки
        /// </summary>
        public string ShortName { get; set; } = "";

        /// <summary>
        /// тип уставки 0 - вещественные 1 - целые
        /// </summary>
        public int TypeUst { get; set; }

        /// <summary>
        /// выставление диапазонов минимума и максимума
        /// </summary>
        public void SetMinMaxRanges(params int[] values)
        {
            // Ranges can be set only once. Later calls are ignored while the list is non-null, so
            // to replace them, set minMaxRanges to null first.
            if (minMaxRanges == null)
            {
                // Values are read as min,max pairs. An odd count is ignored as a whole, and the
                // list stays null.
                if((values.Length & 1) == 0)
                {
                    minMaxRanges = new List<int>();

                    // Values are copied in the given order, so (0, 10, 20, 30) means [0,10] and
                    // [20,30]. Order within or between pairs is not checked.
                    for(int i = 0; i < values.Length; i++)
                    {
                        minMaxRanges.Add(values[i]);
                    }                    
                }
            }
        }
    }
}
