namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Уставки ИРИС-DIN: раскладка сигналов та же, что у ИРИС-120, поэтому и идентификаторы его.
    /// </summary>
    public static class IrisDinUst
    {
        public static Iris120IdUst[] FastSettings = Iris120Ust.FastSettings;
    }
}
