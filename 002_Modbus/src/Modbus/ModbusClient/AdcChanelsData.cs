/*
 * Plain data holder for one ADC channel: a constant value, minimum and maximum values, and an
 * array of Garmonica entries.
 */
namespace Modbus.ModbusClient
{
    namespace MemoryMapDevice
    {
        public class AdcChanelsData
        {
            public float constVal { get; set; }
            public float AdcMinVal { get; set; }
            public float AdcMaxVal { get; set; }
            public Garmonica[] garmonicas = new Garmonica[20];
            public AdcChanelsData() { }
            public AdcChanelsData(float constVal, Garmonica[] garmonicas, float adcMinVal, float adcMaxVal)
            {
                this.constVal = constVal;
                // Stores the caller's array itself in place of the default 20 null slots, so its
                // length is whatever the caller passed.
                this.garmonicas = garmonicas;
                this.AdcMinVal = adcMinVal;
                this.AdcMaxVal = adcMaxVal;
            }
        }
    }
}
