using Modbus.ModbusClientNS;

namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Карта ИРИС-DIN: раскладка регистров та же, что у ИРИС-120 (IdIrisDin* и IdIris120*), свой id 0x21.
    /// </summary>
    public class MMIrisDin : MMIris120
    {
        public MMIrisDin()
        {
            idDevice_ = (uint)MemoryMapId.MB_ID_IRIS_DIN;
        }
    }
}
