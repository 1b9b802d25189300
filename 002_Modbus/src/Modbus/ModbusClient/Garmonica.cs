/*
 * Simple pair of float values, curVal and ugol, set through the constructor or the properties.
 */
namespace Modbus.ModbusClient
{
    namespace MemoryMapDevice
    {
        public class Garmonica
        {
            public float curVal { get; set; }
            public float ugol { get; set; }

            public Garmonica() { }

            public Garmonica(float curVal, float ugol)
            {
                this.curVal = curVal;
                this.ugol = ugol;
            }
        }
    }
}
