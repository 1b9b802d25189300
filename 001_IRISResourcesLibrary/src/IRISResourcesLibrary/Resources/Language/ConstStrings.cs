/*
 * Russian text constants that describe when each pickup condition operates, plus two labels for
 * discrete inputs and outputs. Because they are const, their values are copied at compile time
 * into every assembly that uses them. Editing one therefore requires rebuilding those assemblies
 * as well.
 */
namespace IRISResourcesLibrary.Resources.Language
{
    public class ConstStrings
    {
        /// <summary>
        /// The max texts say the element operates when any connected phase quantity exceeds the
        /// setting, while the min texts below require all connected quantities to fall below it.
        /// </summary>
        public const string PoTipImax = "Срабатывает при превышении действующим значением любого из подключенных фазных токов величины уставки.";
        public const string PoTipImin = "Срабатывает при снижении действующего значения всех подключенных фазных токов ниже величины уставки.";
        /// <summary>
        /// Embedded \r\n pairs split the text into separate lines; the second line warns that the
        /// zero-sequence element works only with the "Ia/Ib/Ic" current wiring scheme.
        /// </summary>
        public const string PoTip3I0max = "Срабатывает при превышении действующим значением тока нулевой последовательности величины уставки.\r\nВАЖНО! Работает только при схеме подключения токовых цепей \"Ia/Ib/Ic\".";
        public const string PoTipUmax = "Срабатывает при превышении действующим значением любого подключенного линейного или фазного напряжения величины уставки.";
        public const string PoTipUmin = "Срабатывает при снижении действующего значения всех подключенных линейных или фазных напряжений ниже величины уставки.";
        public const string PoTip3U0max = "Срабатывает при превышении действующим значением напряжения нулевой последовательности величины уставки.";
        public const string PoTipI2max = "Срабатывает при превышении действующим значением тока обратной последовательности величины уставки.";
        public const string PoTipU2max = "Срабатывает при превышении действующим значением напряжения обратной последовательности величины уставки.";
        /// <summary>
        /// The power texts from here through PoTipSmin compare three-phase active, reactive and
        /// apparent power against the setting.
        /// </summary>
        public const string PoTipPmax = "Срабатывает при превышении значением трехфазной активной мощности величины уставки.";
        public const string PoTipPmin = "Срабатывает при снижении значения трехфазной активной мощности ниже величины уставки.";
        public const string PoTipQmax = "Срабатывает при превышении значением трехфазной реактивной мощности величины уставки.";
        public const string PoTipQmin = "Срабатывает при снижении значения трехфазной реактивной мощности ниже величины уставки.";
        public const string PoTipSmax = "Срабатывает при превышении значением трехфазной полной мощности величины уставки.";
        public const string PoTipSmin = "Срабатывает при снижении значения трехфазной полной мощности ниже величины уставки.";
        /// <summary>
        /// Describes an adjustable reset setting and warns that the operate setting must be lower
        /// than the reset setting.
        /// </summary>
        public const string PoTipCOSmin = "Срабатывает при снижении модуля коэффициента мощности ниже величины уставки.\r\nРаботает с регулируемой уставкой на возврат.\r\nВАЖНО! Уставка срабатывания должна быть меньше величины уставки возврата.";
        /// <summary>
        /// The D texts describe a fault component taken over two periods and a dead zone, given as
        /// a percent of the device's rated current or voltage, in which exceeding the setting does
        /// not operate the element.
        /// </summary>
        public const string PoTipDImax = "Срабатывает при превышении действующим значением максимальной аварийной составляющей (за два периода) фазных токов величины уставки.\r\nПри превышении величины уставки срабатывания в зоне нечувствительности (процент от номинального тока прибора), пусковой орган не срабатывает.";
        public const string PoTipDI2max = "Срабатывает при превышении действующим значением аварийной составляющей (за два периода) тока обратной последовательности величины уставки.\r\nПри превышении величины уставки срабатывания в зоне нечувствительности (процент от номинального тока прибора), пусковой орган не срабатывает.";
        public const string PoTipD3I0max = "Срабатывает при превышении действующим значением аварийной составляющей (за два периода) тока нулевой последовательности величины уставки.\r\nПри превышении величины уставки срабатывания в зоне нечувствительности (процент от номинального тока прибора), пусковой орган не срабатывает.\r\nВАЖНО! Работает только при схеме подключения токовых цепей \"Ia/Ib/Ic\".";
        public const string PoTipDUmax = "Срабатывает при превышении действующим значением максимальной аварийной составляющей (за два периода) напряжений величины уставки.\r\nПри превышении величины уставки срабатывания в зоне нечувствительности (процент от номинального напряжения прибора), пусковой орган не срабатывает.";
        public const string PoTipPqU = "Срабатывает при превышении % плохого качества напряжения уставки.";
        public const string PoTipFmax = "Срабатывает при превышении частоты сети величины уставки.";
        public const string PoTipFmin = "Срабатывает при снижении частоты сети ниже величины уставки.";
        /// <summary>
        /// States that the setting is changed from the oscilloscope menu.
        /// </summary>
        public const string PoTipEditInOscill = "Уставка изменяется из меню осциллографа";
        /// <summary>
        /// Plain labels: Discrete input and Discrete output.
        /// </summary>
        public const string ConstStr_DiscreteIn = "Дискретный вход";
        public const string ConstStr_DiscreteOut = "Дискретный выход";
    }
}
