/*
 * Provides a static lookup of display data for four IdPoIrisBase_2 trigger identifiers: the
 * minimum and maximum limits for voltage and for current.
 */
using System.Collections.Generic;

namespace ModbusLib.ModbusClient.MemoryMapDevice.Param.IrisBase
{
    public static class InfoPo
    {
        /// <summary>
        /// Each array holds, in order, the unit (volts or amps), a Russian description of when the
        /// condition fires, and the sign used to compare against the setpoint: ≤ for the minimum
        /// entries, ≥ for the maximum entries.
        /// </summary>
        public static Dictionary<IdPoIrisBase_2, string[]> mapPo = new Dictionary<IdPoIrisBase_2, string[]>()
    {
        {IdPoIrisBase_2.PO_MIN_U_OSC, new string[]{"В", "Срабатывает при снижении действующего значения всех линейных или фазных напряжений ниже уставки", "≤"} },
        {IdPoIrisBase_2.PO_MIN_I_OSC, new string[]{"А", "Срабатывает при снижении действующего значения всех подключенных фазных токов ниже уставки", "≤"} },
        {IdPoIrisBase_2.PO_MAX_U_OSC, new string[]{"В", "Срабатывает при превышении действующим значением любого подключенного линейного или фазного напряжения уставки", "≥"} },
        {IdPoIrisBase_2.PO_MAX_I_OSC, new string[]{"А", "Срабатывает при превышении действующим значением любого из подключенных фазных токов уставки", "≥"}}
    };
    }
}
