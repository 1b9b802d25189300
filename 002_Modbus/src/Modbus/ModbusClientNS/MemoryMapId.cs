namespace Modbus.ModbusClientNS
{
    /// <summary>
    /// Идентификаторы моделей в регистре 0x100 — те же, что задают карты памяти (MM*) и DeviceId.
    /// </summary>
    public enum MemoryMapId : uint
    {
        MB_ID_IRIS = 0x1A,
        MB_ID_NINJA = 0x1C,
        MB_ID_IRIS120 = 0x1D,
        MB_ID_IRIS_O2 = 0x1E,
        MB_ID_IRIS_BASE = 0x1F,
        MB_ID_IRIS_DIN = 0x21,
        MB_ID_IRIS_SOPT = 0x23
    }
}
