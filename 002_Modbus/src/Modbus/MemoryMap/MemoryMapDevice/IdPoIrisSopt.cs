namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Перечисление для параметров ПО
    /// </summary>
    public enum IdPoIrisSopt
    {
        /// <summary>
        /// Threshold indexes run from 0, and COUNT is 6. This set shares no members with the other
        /// threshold enums.
        /// </summary>
        PO_MAX_Uzpn = 0,
        PO_MIN_Uzmn,
        PO_MIN_Uzqr,
        PO_MAX_Upuls,
        PO_MAX_Uasym,
        PO_MAX_Uskew,
        PO_COUNT
    };
}
