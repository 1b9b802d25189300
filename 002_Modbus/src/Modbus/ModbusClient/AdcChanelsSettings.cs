/*
 * Holds ADC channel calibration settings: offset and Ku factors as floats, a Garmonica array, and
 * an array of RangeCalibrSetting entries whose length the constructor sets.
 */
namespace Modbus.ModbusClient
{
    namespace MemoryMapDevice
    {
        public class AdcChanelsSettings
        {
            public RangeCalibrSetting[] Ranges;
            public float OffsetAdc { get; set; }
            public float Ku1 { get; set; }
            public float OffsetAdcT { get; set; }
            public float KuT { get; set; }
            public float Ku2_20 { get; set; }
            public Garmonica[] garmonicas = new Garmonica[20];
            public AdcChanelsSettings(int CountRanges = 20)
            {
                Ranges = new RangeCalibrSetting[CountRanges];
                OffsetAdc = 0.0f;
                Ku1 = 0.0f;
                Ku2_20 = 0.0f;
                for (int i = 0; i < Ranges.Length; i++)
                {
                    // Each slot gets a new RangeCalibrSetting, so with the default count of 20 the
                    // array holds 20 zeroed entries ready to edit.
                    Ranges[i] = new RangeCalibrSetting();
                }
            }
            public AdcChanelsSettings(float offsetAdc, float ku1, float ku2_20, int CountRanges = 20)
            {
                // Unlike the other constructor, this one only sizes Ranges, so every slot stays
                // null until the caller assigns one.
                Ranges = new RangeCalibrSetting[CountRanges];
                this.OffsetAdc = offsetAdc;
                this.Ku1 = ku1;
                this.Ku2_20 = ku2_20;
            }
        }
    }
}
