/*
 * Maps IdPoNinja identifiers to display data: the four voltage and current limits, an entry for
 * output control by command, and eight discrete inputs.
 */
using System.Collections.Generic;

namespace ModbusLib.ModbusClient.MemoryMapDevice.Param.ninja
{
    public static class InfoPo
    {
        /// <summary>
        /// Every array follows the order unit, Russian description, comparison sign. The limit
        /// entries use volts or amps with ≤ or ≥. The other nine entries hold empty strings for
        /// both unit and sign, so code that formats a value with its unit and sign will get blanks
        /// for them.
        /// </summary>
        public static Dictionary<IdPoNinja, string[]> mapPo = new Dictionary<IdPoNinja, string[]>()
        {
            {IdPoNinja.PO_MIN_U_OSC, new string[]{"В", "Срабатывает при снижении действующего значения всех линейных или фазных напряжений ниже уставки", "≤"} },
            {IdPoNinja.PO_MIN_I_OSC, new string[]{"А", "Срабатывает при снижении действующего значения всех подключенных фазных токов ниже уставки", "≤"} },
            {IdPoNinja.PO_MAX_U_OSC, new string[]{"В", "Срабатывает при превышении действующим значением любого подключенного линейного или фазного напряжения уставки", "≥"} },
            {IdPoNinja.PO_MAX_I_OSC, new string[]{"А", "Срабатывает при превышении действующим значением любого из подключенных фазных токов уставки", "≥"}},
            {IdPoNinja.PO_REAL_COUNT, new string[]{"", "Разрешить управление выходом по команде (протоколы связи)", ""}},
            {IdPoNinja.PO_DI1, new string[]{"", "Дискретный вход 1", ""}},
            {IdPoNinja.PO_DI2, new string[]{"", "Дискретный вход 2", ""}},
            {IdPoNinja.PO_DI3, new string[]{"", "Дискретный вход 3", ""}},
            {IdPoNinja.PO_DI4, new string[]{"", "Дискретный вход 4", ""}},
            {IdPoNinja.PO_DI5, new string[]{"", "Дискретный вход 5", ""}},
            {IdPoNinja.PO_DI6, new string[]{"", "Дискретный вход 6", ""}},
            {IdPoNinja.PO_DI7, new string[]{"", "Дискретный вход 7", ""}},
            {IdPoNinja.PO_DI8, new string[]{"", "Дискретный вход 8", ""}}

        };
    }
}
