/*
 * Plain record of three floats, LeftGran, KoefK and KoefB. The parameterless constructor leaves
 * all three at zero for later assignment.
 */
namespace Modbus.ModbusClient
{
    namespace MemoryMapDevice
    {
        public class RangeCalibrSetting
        {
            public RangeCalibrSetting() { }

            public RangeCalibrSetting(float leftGran, float koefK, float koefB)
            {
                this.LeftGran = leftGran;
                this.KoefK = koefK;
                this.KoefB = koefB;
            }

            public float LeftGran { get; set; }
            public float KoefK { get; set; }
            public float KoefB { get; set; }
        }
    }
}
