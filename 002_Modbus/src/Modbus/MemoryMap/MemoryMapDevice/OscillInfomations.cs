/*
 * Parses a fixed-size oscillogram header from a byte buffer and turns its one-byte trigger-reason
 * code into a long and a short display string. The byte-array constructor reads the timestamp,
 * duration, file size, reason code and oscillogram number at successive offsets. It then calls
 * CalcReaspnLong and CalcReaspnShort, which pick one lookup table per device type and fall back to
 * "Unknown". For three device types the long text also gets a caller-supplied input name appended,
 * chosen by the code minus 128. The constructor throws for a header that is too short, has a
 * duration of 60000 or more, or has a size above 65536.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Modbus.Utility;
using Convert = Modbus.Utility.Convert;

namespace Modbus.MemoryMap.MemoryMapDevice
{
    /// <summary>
    /// Holds one oscillogram's header values plus the reason lookup tables. Long-text tables are
    /// mostly per-instance, so every new object rebuilds them. Short-text tables are mostly static
    /// and shared by all objects, so a change made to one through its public field is seen
    /// everywhere.
    /// </summary>
    public class OscillInfomations
    {
        /// <summary>
        /// The byte-array constructor uses this value as its only length check, against the bytes
        /// left after the offset. The fields it reads take 8+4+4+1+2 = 19 bytes.
        /// </summary>
        public const uint CountByteOscillograms = 21;   // кол-во байт для пред просмотра информации об осциллограме

        public uint sizeFile;          // размер файла
        public uint durationOsc;       // длительность осциллограммы в 0.1мс

        /// <summary>
        /// Set from the first 8 header bytes, which are passed through Convert.FromUnixTime.
        /// </summary>
        public DateTime dateTimeFile;  // дата записи с устройства
        /// <summary>
        /// Read from the last two bytes the constructor parses, right after the reason byte. It
        /// stays 0 when the size-and-duration constructor is used.
        /// </summary>
        public UInt16 oscNum;          // №  осциллограммы

        /// <summary>
        /// Raw reason byte widened to int, so it holds 0..255. Only the two text fields below
        /// expose it, and they are derived from it in the byte-array constructor.
        /// </summary>
        private int reason;
        /// <summary>
        /// Long text from CalcReaspnLong. For some device types an input name is appended. It stays
        /// null in the parameterless and size-and-duration constructors.
        /// </summary>
        public string reasonStr;
        /// <summary>
        /// Short text from CalcReaspnShort. It stays null unless the byte-array constructor built
        /// the object.
        /// </summary>
        public string reasonStrShort;

        /// <summary>
        /// Long texts for TDI_1 devices, used by CalcReaspnLong. A collection initializer calls
        /// Add, so two entries with the same key throw while the object is being built, and that
        /// would stop every constructor.
        /// </summary>
        private Dictionary<ReasonPuskOsc, string> ReasonList = new Dictionary<ReasonPuskOsc, string>()
        {
            { ReasonPuskOsc.REASON_manual_start, "Причина: Ручной пуск " },
            { ReasonPuskOsc.REASON_max_i, "Причина пуска: Imax " },
            { ReasonPuskOsc.REASON_min_i, "Причина пуска: Imin " },
            { ReasonPuskOsc.REASON_max_3i0, "Причина пуска: 3I0max " },
            { ReasonPuskOsc.REASON_max_u, "Причина пуска: Umax " },
            { ReasonPuskOsc.REASON_min_u, "Причина пуска: Umin " },
            { ReasonPuskOsc.REASON_max_3u0, "Причина пуска: 3U0max" },
            { ReasonPuskOsc.REASON_do, "Причина пуска: Дискретный вход" },
        };

        /// <summary>
        /// Long texts for TDI_NEW devices. It repeats the TDI_1 labels and adds the power,
        /// frequency-free and delta reasons of the newer enum. The two tables use different enums,
        /// so equal names need not map to the same code.
        /// </summary>
        private Dictionary<ReasonPuskOscNewVershion, string> ReasonListNew = new Dictionary<ReasonPuskOscNewVershion, string>()
        {
            { ReasonPuskOscNewVershion.REASON_manual_start, "Причина: Ручной пуск " },
            { ReasonPuskOscNewVershion.REASON_max_i, "Причина пуска: Imax " },
            { ReasonPuskOscNewVershion.REASON_min_i, "Причина пуска: Imin " },
            { ReasonPuskOscNewVershion.REASON_max_3i0, "Причина пуска: 3I0max " },
            { ReasonPuskOscNewVershion.REASON_max_u, "Причина пуска: Umax " },
            { ReasonPuskOscNewVershion.REASON_min_u, "Причина пуска: Umin " },
            { ReasonPuskOscNewVershion.REASON_max_3u0, "Причина пуска: 3U0max" },
            { ReasonPuskOscNewVershion.REASON_I2max, "Причина пуска: I2max" },
            { ReasonPuskOscNewVershion.REASON_DImax, "Причина пуска: dImax" },
            { ReasonPuskOscNewVershion.REASON_U2max, "Причина пуска: U2max" },
            { ReasonPuskOscNewVershion.REASON_Pmax, "Причина пуска: Pmax" },
            { ReasonPuskOscNewVershion.REASON_Pmin, "Причина пуска: Pmin" },
            { ReasonPuskOscNewVershion.REASON_Qmax, "Причина пуска: Qmax" },
            { ReasonPuskOscNewVershion.REASON_Qmin, "Причина пуска: Qmin" },
            { ReasonPuskOscNewVershion.REASON_Smax, "Причина пуска: Smax" },
            { ReasonPuskOscNewVershion.REASON_Smin, "Причина пуска: Smin" },
            { ReasonPuskOscNewVershion.REASON_DCosmin, "Причина пуска: Cosmin" },
            { ReasonPuskOscNewVershion.REASON_DI2max, "Причина пуска: dI2max" },
            { ReasonPuskOscNewVershion.REASON_D3I0max, "Причина пуска: d3I0max" },
            { ReasonPuskOscNewVershion.REASON_DUmax, "Причина пуска: dUmax" },
            { ReasonPuskOscNewVershion.REASON_do, "Причина пуска: Дискретный вход" },
        };

        /// <summary>
        /// Short labels for TDI_1, shared by all instances. Several values keep a trailing space,
        /// such as "Imin ", so exact string comparisons against these labels must include it.
        /// </summary>
        public static Dictionary<ReasonPuskOsc, string> ReasonShortList = new Dictionary<ReasonPuskOsc, string>()
        {
            { ReasonPuskOsc.REASON_manual_start, "Manual" },
            { ReasonPuskOsc.REASON_max_i, "Imax" },
            { ReasonPuskOsc.REASON_min_i, "Imin " },
            { ReasonPuskOsc.REASON_max_3i0, "3I0max " },
            { ReasonPuskOsc.REASON_max_u, "Umax " },
            { ReasonPuskOsc.REASON_min_u, "Umin " },
            { ReasonPuskOsc.REASON_max_3u0, "3U0max" },
            { ReasonPuskOsc.REASON_do, "DI" },
        };
        /// <summary>
        /// Short labels for TDI_NEW, read by CalcReaspnShort. It lists the same keys as
        /// ReasonListNew, so both strings resolve for any code the long table knows.
        /// </summary>
        public static Dictionary<ReasonPuskOscNewVershion, string> ReasonShortListNew = new Dictionary<ReasonPuskOscNewVershion, string>()
        {
            { ReasonPuskOscNewVershion.REASON_manual_start, "Manual" },
            { ReasonPuskOscNewVershion.REASON_max_i, "Imax" },
            { ReasonPuskOscNewVershion.REASON_min_i, "Imin " },
            { ReasonPuskOscNewVershion.REASON_max_3i0, "3I0max " },
            { ReasonPuskOscNewVershion.REASON_max_u, "Umax " },
            { ReasonPuskOscNewVershion.REASON_min_u, "Umin " },
            { ReasonPuskOscNewVershion.REASON_max_3u0, "3U0max" },
            { ReasonPuskOscNewVershion.REASON_I2max, "I2max" },
            { ReasonPuskOscNewVershion.REASON_DImax, "dImax" },
            { ReasonPuskOscNewVershion.REASON_U2max, "U2max" },
            { ReasonPuskOscNewVershion.REASON_Pmax, "Pmax" },
            { ReasonPuskOscNewVershion.REASON_Pmin, "Pmin" },
            { ReasonPuskOscNewVershion.REASON_Qmax, "Qmax" },
            { ReasonPuskOscNewVershion.REASON_Qmin, "Qmin" },
            { ReasonPuskOscNewVershion.REASON_Smax, "Smax" },
            { ReasonPuskOscNewVershion.REASON_Smin, "Smin" },
            { ReasonPuskOscNewVershion.REASON_DCosmin, "Cosmin" },
            { ReasonPuskOscNewVershion.REASON_DI2max, "dI2max" },
            { ReasonPuskOscNewVershion.REASON_D3I0max, "d3I0max" },
            { ReasonPuskOscNewVershion.REASON_DUmax, "dUmax" },
            { ReasonPuskOscNewVershion.REASON_do, "DI" },
        };

        /// <summary>
        /// Long texts for TDI_IRIS120. Codes 129 to 142 are written as casts because the enum has
        /// no names for them. With a DiNameList, CalcReaspnLong appends the name at index code
        /// minus 128 to any of these texts.
        /// </summary>
        private Dictionary<ReasonPuskOscIris120, string> ReasonListIris120 = new Dictionary<ReasonPuskOscIris120, string>()
        {
            { ReasonPuskOscIris120.REASON_manual_start, "Причина: Ручной пуск " },
            { ReasonPuskOscIris120.REASON_max_i, "Причина пуска: Imax " },
            { ReasonPuskOscIris120.REASON_min_i, "Причина пуска: Imin " },
            { ReasonPuskOscIris120.REASON_max_3i0, "Причина пуска: 3I0max " },
            { ReasonPuskOscIris120.REASON_max_u, "Причина пуска: Umax " },
            { ReasonPuskOscIris120.REASON_min_u, "Причина пуска: Umin " },
            { ReasonPuskOscIris120.REASON_max_3u0, "Причина пуска: 3U0max" },
            { ReasonPuskOscIris120.REASON_I2max, "Причина пуска: I2max" },
            { ReasonPuskOscIris120.REASON_DImax, "Причина пуска: dImax" },
            { ReasonPuskOscIris120.REASON_U2max, "Причина пуска: U2max" },
            { ReasonPuskOscIris120.REASON_Pmax, "Причина пуска: Pmax" },
            { ReasonPuskOscIris120.REASON_Pmin, "Причина пуска: Pmin" },
            { ReasonPuskOscIris120.REASON_Qmax, "Причина пуска: Qmax" },
            { ReasonPuskOscIris120.REASON_Qmin, "Причина пуска: Qmin" },
            { ReasonPuskOscIris120.REASON_Smax, "Причина пуска: Smax" },
            { ReasonPuskOscIris120.REASON_Smin, "Причина пуска: Smin" },
            { ReasonPuskOscIris120.REASON_DCosmin, "Причина пуска: Cosmin" },
            { ReasonPuskOscIris120.REASON_DI2max, "Причина пуска: dI2max" },
            { ReasonPuskOscIris120.REASON_D3I0max, "Причина пуска: d3I0max" },
            { ReasonPuskOscIris120.REASON_DUmax, "Причина пуска: dUmax" },
            { ReasonPuskOscIris120.REASON_Fmax, "Причина пуска: Fmax" },
            { ReasonPuskOscIris120.REASON_Fmin, "Причина пуска: Fmin" },
            { ReasonPuskOscIris120.REASON_do, "Причина пуска: DI. " },           // сразу за ним идет 14-разовая DI - (129-142)          
            { (ReasonPuskOscIris120)129, "Причина пуска: DI1. " },
            { (ReasonPuskOscIris120)130, "Причина пуска: DI2. " },
            { (ReasonPuskOscIris120)131, "Причина пуска: DI3. " },
            { (ReasonPuskOscIris120)132, "Причина пуска: DI4. " },
            { (ReasonPuskOscIris120)133, "Причина пуска: DI5. " },
            { (ReasonPuskOscIris120)134, "Причина пуска: DI6. " },
            { (ReasonPuskOscIris120)135, "Причина пуска: DI7. " },
            { (ReasonPuskOscIris120)136, "Причина пуска: DI8. " },
            { (ReasonPuskOscIris120)137, "Причина пуска: DI9. " },
            { (ReasonPuskOscIris120)138, "Причина пуска: DI10. " },
            { (ReasonPuskOscIris120)139, "Причина пуска: DI11. " },
            { (ReasonPuskOscIris120)140, "Причина пуска: DI12. " },
            { (ReasonPuskOscIris120)141, "Причина пуска: DI13. " },
            { (ReasonPuskOscIris120)142, "Причина пуска: DI14. " },
        };

        /// <summary>
        /// Long texts for TDI_ISOPT. Pickup ("ПО") entries and trip ("срабатывание") entries exist
        /// for the same six protections. The input codes 129 to 142 are laid out as in the IRIS120
        /// table.
        /// </summary>
        private Dictionary<ReasonPuskOscIrisSOPT, string> ReasonListIrisSOPT = new Dictionary<ReasonPuskOscIrisSOPT, string>()
        {
            { ReasonPuskOscIrisSOPT.REASON_manual_start, "Причина: Ручной пуск " },

            { ReasonPuskOscIrisSOPT.REASON_PO_MAX_Uzpn,          "Причина: ПО защиты повышенного напряжения" },
            { ReasonPuskOscIrisSOPT.REASON_PO_MIN_Uzmn,          "Причина: ПО защиты минимального напряжения" },
            { ReasonPuskOscIrisSOPT.REASON_PO_MIN_Uzqr,          "Причина: ПО защиты глубокого разряда" },
            { ReasonPuskOscIrisSOPT.REASON_PO_MAX_Upuls,         "Причина: ПО защиты контроля пульсации" },
            { ReasonPuskOscIrisSOPT.REASON_PO_MAX_Uasym,         "Причина: ПО защиты симметрии" },
            { ReasonPuskOscIrisSOPT.REASON_PO_MAX_Uskew,         "Причина: ПО защиты перекоса полюсов" },

            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_HIGHT,     "Причина: срабатывание защиты повышенного напряжения" },
            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_LOW,       "Причина: срабатывание защиты минимального напряжения" },       
            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_DISCHARGE, "Причина: срабатывание защиты глубокого разряда" },       
            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_PULSES,    "Причина: срабатывание защиты контроля пульсации" },       
            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_ASYMMETRY, "Причина: срабатывание защиты симметрии" },       
            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_SKEW,      "Причина: срабатывание защиты перекоса полюсов" },   

            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_U1_GT_U2,  "Причина: U+ > U-" },
            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_U2_GT_U1,  "Причина: U- > U+" },
            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_U1g_GT_U2g,"Причина: Ug+ > Ug-" },
            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_U2g_GT_U1g,"Причина: Ug- > Ug+" },

            { ReasonPuskOscIrisSOPT.REASON_do, "Причина пуска: DI. " },           // сразу за ним идет 14-разовая DI - (129-142)          
            { (ReasonPuskOscIrisSOPT)129, "Причина пуска: DI1. " },
            { (ReasonPuskOscIrisSOPT)130, "Причина пуска: DI2. " },
            { (ReasonPuskOscIrisSOPT)131, "Причина пуска: DI3. " },
            { (ReasonPuskOscIrisSOPT)132, "Причина пуска: DI4. " },
            { (ReasonPuskOscIrisSOPT)133, "Причина пуска: DI5. " },
            { (ReasonPuskOscIrisSOPT)134, "Причина пуска: DI6. " },
            { (ReasonPuskOscIrisSOPT)135, "Причина пуска: DI7. " },
            { (ReasonPuskOscIrisSOPT)136, "Причина пуска: DI8. " },
            { (ReasonPuskOscIrisSOPT)137, "Причина пуска: DI9. " },
            { (ReasonPuskOscIrisSOPT)138, "Причина пуска: DI10. " },
            { (ReasonPuskOscIrisSOPT)139, "Причина пуска: DI11. " },
            { (ReasonPuskOscIrisSOPT)140, "Причина пуска: DI12. " },
            { (ReasonPuskOscIrisSOPT)141, "Причина пуска: DI13. " },
            { (ReasonPuskOscIrisSOPT)142, "Причина пуска: DI14. " },
        };

        /// <summary>
        /// Short labels for TDI_ISOPT. Unlike the other short tables, this one is a private
        /// instance field, so it can only be reached through CalcReaspnShort on an object.
        /// </summary>
        private Dictionary<ReasonPuskOscIrisSOPT, string> ReasonShortListIrisSOPT = new Dictionary<ReasonPuskOscIrisSOPT, string>()
        {
            { ReasonPuskOscIrisSOPT.REASON_manual_start, "Manual" },

            { ReasonPuskOscIrisSOPT.REASON_PO_MAX_Uzpn,          "UАБmax" },
            { ReasonPuskOscIrisSOPT.REASON_PO_MIN_Uzmn,          "UАБmin" },
            { ReasonPuskOscIrisSOPT.REASON_PO_MIN_Uzqr,          "UАБumin" },
            { ReasonPuskOscIrisSOPT.REASON_PO_MAX_Upuls,         "КпU" },
            { ReasonPuskOscIrisSOPT.REASON_PO_MAX_Uasym,         "dU" },
            { ReasonPuskOscIrisSOPT.REASON_PO_MAX_Uskew,         "dUg" },

            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_HIGHT,     "UАБmax_t" },
            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_LOW,       "UАБmin_t" },
            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_DISCHARGE, "UАБumin_t" },
            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_PULSES,    "КПU_t" },
            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_ASYMMETRY, "dU_t" },
            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_SKEW,      "dUg_t" },

            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_U1_GT_U2,  "U+GtU-_t" },
            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_U2_GT_U1,  "U-GtU+_t" },
            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_U1g_GT_U2g,"Ug+GtUg-_t" },
            { ReasonPuskOscIrisSOPT.REASON_SIGNAL_OUT_U2g_GT_U1g,"Ug-GtUg+_t" },

            { ReasonPuskOscIrisSOPT.REASON_do, "DI" },           // сразу за ним идет 14-разовая DI - (129-142)          
            { (ReasonPuskOscIrisSOPT)129, "DIDO1_DI1" },
            { (ReasonPuskOscIrisSOPT)130, "DIDO1_DI2" },
            { (ReasonPuskOscIrisSOPT)131, "DIDO1_DI3" },
            { (ReasonPuskOscIrisSOPT)132, "DIDO1_DI4" },
            { (ReasonPuskOscIrisSOPT)133, "DIDO1_DI5" },
            { (ReasonPuskOscIrisSOPT)134, "DIDO1_DI6" },
            { (ReasonPuskOscIrisSOPT)135, "DIDO1_DI7" },
            { (ReasonPuskOscIrisSOPT)136, "DIDO1_DI8" },
            { (ReasonPuskOscIrisSOPT)137, "DIDO1_DI9" },
            { (ReasonPuskOscIrisSOPT)138, "DIDO1_DI10" },
            { (ReasonPuskOscIrisSOPT)139, "DIDO1_DI11" },
            { (ReasonPuskOscIrisSOPT)140, "DIDO1_DI12" },
            { (ReasonPuskOscIrisSOPT)141, "DIDO1_DI13" },
            { (ReasonPuskOscIrisSOPT)142, "DIDO1_DI14" },
        };

        /// <summary>
        /// Long texts for TDI_IRISDIN, keyed by the IRIS120 enum. Here REASON_do itself names the
        /// first input of the first block, and the casts run to 143, giving 16 input entries in two
        /// blocks of eight.
        /// </summary>
        private Dictionary<ReasonPuskOscIris120, string> ReasonListIrisDin = new Dictionary<ReasonPuskOscIris120, string>()
        {
            { ReasonPuskOscIris120.REASON_manual_start, "Причина: Ручной пуск " },
            { ReasonPuskOscIris120.REASON_max_i, "Причина пуска: Imax " },
            { ReasonPuskOscIris120.REASON_min_i, "Причина пуска: Imin " },
            { ReasonPuskOscIris120.REASON_max_3i0, "Причина пуска: 3I0max " },
            { ReasonPuskOscIris120.REASON_max_u, "Причина пуска: Umax " },
            { ReasonPuskOscIris120.REASON_min_u, "Причина пуска: Umin " },
            { ReasonPuskOscIris120.REASON_max_3u0, "Причина пуска: 3U0max" },
            { ReasonPuskOscIris120.REASON_I2max, "Причина пуска: I2max" },
            { ReasonPuskOscIris120.REASON_DImax, "Причина пуска: DImax" },
            { ReasonPuskOscIris120.REASON_U2max, "Причина пуска: U2max" },
            { ReasonPuskOscIris120.REASON_Pmax, "Причина пуска: Pmax" },
            { ReasonPuskOscIris120.REASON_Pmin, "Причина пуска: Pmin" },
            { ReasonPuskOscIris120.REASON_Qmax, "Причина пуска: Qmax" },
            { ReasonPuskOscIris120.REASON_Qmin, "Причина пуска: Qmin" },
            { ReasonPuskOscIris120.REASON_Smax, "Причина пуска: Smax" },
            { ReasonPuskOscIris120.REASON_Smin, "Причина пуска: Smin" },
            { ReasonPuskOscIris120.REASON_DCosmin, "Причина пуска: Cosmin" },
            { ReasonPuskOscIris120.REASON_DI2max, "Причина пуска: dI2max" },
            { ReasonPuskOscIris120.REASON_D3I0max, "Причина пуска: d3I0max" },
            { ReasonPuskOscIris120.REASON_DUmax, "Причина пуска: dUmax" },
            { ReasonPuskOscIris120.REASON_Fmax, "Причина пуска: Fmax" },
            { ReasonPuskOscIris120.REASON_Fmin, "Причина пуска: Fmin" },
            { ReasonPuskOscIris120.REASON_do, "Причина пуска: DIDO1_DI1 " },
            { (ReasonPuskOscIris120)129, "Причина пуска: DIDO1_DI2 " },
            { (ReasonPuskOscIris120)130, "Причина пуска: DIDO1_DI3 " },
            { (ReasonPuskOscIris120)131, "Причина пуска: DIDO1_DI4 " },
            { (ReasonPuskOscIris120)132, "Причина пуска: DIDO1_DI5 " },
            { (ReasonPuskOscIris120)133, "Причина пуска: DIDO1_DI6 " },
            { (ReasonPuskOscIris120)134, "Причина пуска: DIDO1_DI7 " },
            { (ReasonPuskOscIris120)135, "Причина пуска: DIDO1_DI8 " },
            { (ReasonPuskOscIris120)136, "Причина пуска: DIDO2_DI1 " },
            { (ReasonPuskOscIris120)137, "Причина пуска: DIDO2_DI2 " },
            { (ReasonPuskOscIris120)138, "Причина пуска: DIDO2_DI3 " },
            { (ReasonPuskOscIris120)139, "Причина пуска: DIDO2_DI4 " },
            { (ReasonPuskOscIris120)140, "Причина пуска: DIDO2_DI5 " },
            { (ReasonPuskOscIris120)141, "Причина пуска: DIDO2_DI6 " },
            { (ReasonPuskOscIris120)142, "Причина пуска: DIDO2_DI7 " },
            { (ReasonPuskOscIris120)143, "Причина пуска: DIDO2_DI8 " },
        };

        /// <summary>
        /// Short labels for TDI_IRIS120, shared by all instances. The input entries 129 to 142 read
        /// "BP DI № 1" to "№ 14", so the short text numbers them from the code minus 128.
        /// </summary>
        public static Dictionary<ReasonPuskOscIris120, string> ReasonShortListIris120 = new Dictionary<ReasonPuskOscIris120, string>()
        {
            { ReasonPuskOscIris120.REASON_manual_start, "Manual" },
            { ReasonPuskOscIris120.REASON_max_i, "Imax" },
            { ReasonPuskOscIris120.REASON_min_i, "Imin " },
            { ReasonPuskOscIris120.REASON_max_3i0, "3I0max " },
            { ReasonPuskOscIris120.REASON_max_u, "Umax " },
            { ReasonPuskOscIris120.REASON_min_u, "Umin " },
            { ReasonPuskOscIris120.REASON_max_3u0, "3U0max" },
            { ReasonPuskOscIris120.REASON_I2max, "I2max" },
            { ReasonPuskOscIris120.REASON_DImax, "dImax" },
            { ReasonPuskOscIris120.REASON_U2max, "U2max" },
            { ReasonPuskOscIris120.REASON_Pmax, "Pmax" },
            { ReasonPuskOscIris120.REASON_Pmin, "Pmin" },
            { ReasonPuskOscIris120.REASON_Qmax, "Qmax" },
            { ReasonPuskOscIris120.REASON_Qmin, "Qmin" },
            { ReasonPuskOscIris120.REASON_Smax, "Smax" },
            { ReasonPuskOscIris120.REASON_Smin, "Smin" },
            { ReasonPuskOscIris120.REASON_DCosmin, "Cosmin" },
            { ReasonPuskOscIris120.REASON_DI2max, "dI2max" },
            { ReasonPuskOscIris120.REASON_D3I0max, "d3I0max" },
            { ReasonPuskOscIris120.REASON_DUmax, "dUmax" },
            { ReasonPuskOscIris120.REASON_Fmax, "Fmax" },
            { ReasonPuskOscIris120.REASON_Fmin, "Fmin" },
            { ReasonPuskOscIris120.REASON_do, "DI" },           // сразу за ним идет 14-разовая DI - (129-142)          
            { (ReasonPuskOscIris120)129, "BP DI № 1" },
            { (ReasonPuskOscIris120)130, "BP DI № 2" },
            { (ReasonPuskOscIris120)131, "BP DI № 3" },
            { (ReasonPuskOscIris120)132, "BP DI № 4" },
            { (ReasonPuskOscIris120)133, "BP DI № 5" },
            { (ReasonPuskOscIris120)134, "BP DI № 6" },
            { (ReasonPuskOscIris120)135, "BP DI № 7" },
            { (ReasonPuskOscIris120)136, "BP DI № 8" },
            { (ReasonPuskOscIris120)137, "BP DI № 9" },
            { (ReasonPuskOscIris120)138, "BP DI № 10" },
            { (ReasonPuskOscIris120)139, "BP DI № 11" },
            { (ReasonPuskOscIris120)140, "BP DI № 12" },
            { (ReasonPuskOscIris120)141, "BP DI № 13" },
            { (ReasonPuskOscIris120)142, "BP DI № 14" },
        };
        /// <summary>
        /// Short labels for TDI_IRISDIN, keyed the same way as ReasonListIrisDin up to code 143.
        /// Its input labels match the long table's names without the "Причина пуска:" prefix.
        /// </summary>
        public static Dictionary<ReasonPuskOscIris120, string> ReasonShortListIrisDin = new Dictionary<ReasonPuskOscIris120, string>()
        {
            { ReasonPuskOscIris120.REASON_manual_start, "Manual" },
            { ReasonPuskOscIris120.REASON_max_i, "Imax" },
            { ReasonPuskOscIris120.REASON_min_i, "Imin " },
            { ReasonPuskOscIris120.REASON_max_3i0, "3I0max " },
            { ReasonPuskOscIris120.REASON_max_u, "Umax " },
            { ReasonPuskOscIris120.REASON_min_u, "Umin " },
            { ReasonPuskOscIris120.REASON_max_3u0, "3U0max" },
            { ReasonPuskOscIris120.REASON_I2max, "I2max" },
            { ReasonPuskOscIris120.REASON_DImax, "dImax" },
            { ReasonPuskOscIris120.REASON_U2max, "U2max" },
            { ReasonPuskOscIris120.REASON_Pmax, "Pmax" },
            { ReasonPuskOscIris120.REASON_Pmin, "Pmin" },
            { ReasonPuskOscIris120.REASON_Qmax, "Qmax" },
            { ReasonPuskOscIris120.REASON_Qmin, "Qmin" },
            { ReasonPuskOscIris120.REASON_Smax, "Smax" },
            { ReasonPuskOscIris120.REASON_Smin, "Smin" },
            { ReasonPuskOscIris120.REASON_DCosmin, "Cosmin" },
            { ReasonPuskOscIris120.REASON_DI2max, "dI2max" },
            { ReasonPuskOscIris120.REASON_D3I0max, "d3I0max" },
            { ReasonPuskOscIris120.REASON_DUmax, "dUmax" },
            { ReasonPuskOscIris120.REASON_Fmax, "Fmax" },
            { ReasonPuskOscIris120.REASON_Fmin, "Fmin" },
            { ReasonPuskOscIris120.REASON_do, "DIDO1_DI1" },
            { (ReasonPuskOscIris120)129, "DIDO1_DI2" },
            { (ReasonPuskOscIris120)130, "DIDO1_DI3" },
            { (ReasonPuskOscIris120)131, "DIDO1_DI4" },
            { (ReasonPuskOscIris120)132, "DIDO1_DI5" },
            { (ReasonPuskOscIris120)133, "DIDO1_DI6" },
            { (ReasonPuskOscIris120)134, "DIDO1_DI7" },
            { (ReasonPuskOscIris120)135, "DIDO1_DI8" },
            { (ReasonPuskOscIris120)136, "DIDO2_DI1" },
            { (ReasonPuskOscIris120)137, "DIDO2_DI2" },
            { (ReasonPuskOscIris120)138, "DIDO2_DI3" },
            { (ReasonPuskOscIris120)139, "DIDO2_DI4" },
            { (ReasonPuskOscIris120)140, "DIDO2_DI5" },
            { (ReasonPuskOscIris120)141, "DIDO2_DI6" },
            { (ReasonPuskOscIris120)142, "DIDO2_DI7" },
            { (ReasonPuskOscIris120)143, "DIDO2_DI8" },
        };

        /// <summary>
        /// Long texts for TDI_NINJA. Unlike the other long tables it is public and static. Its
        /// input entries stop at code 141, so code 142 gives "Unknown" for this device type.
        /// </summary>
        public static Dictionary<ReasonPuskOscNinja, string> ReasonListNinja = new Dictionary<ReasonPuskOscNinja, string>()
        {
            {ReasonPuskOscNinja.REASON_manual_start, "Причина: Ручной пуск" },
            {ReasonPuskOscNinja.REASON_MAX_I_OSC, "Причина пуска: Imax"},
            {ReasonPuskOscNinja.REASON_MAX_U_OSC, "Причина пуска: Umax"},
            {ReasonPuskOscNinja.REASON_MIN_I_OSC, "Причина пуска: Imin"},
            {ReasonPuskOscNinja.REASON_MIN_U_OSC, "Причина пуска: Umin"},
            { ReasonPuskOscNinja.REASON_do, "Причина пуска: Дискретный вход рюкзака № 1" },           // сразу за ним идут дискретные входы (129-141)          
            { (ReasonPuskOscNinja)129, "Причина пуска: Дискретный вход рюкзака № 2" },
            { (ReasonPuskOscNinja)130, "Причина пуска: Дискретный вход рюкзака № 3" },
            { (ReasonPuskOscNinja)131, "Причина пуска: Дискретный вход рюкзака № 4" },
            { (ReasonPuskOscNinja)132, "Причина пуска: Дискретный вход рюкзака № 5" },
            { (ReasonPuskOscNinja)133, "Причина пуска: Дискретный вход рюкзака № 6" },
            { (ReasonPuskOscNinja)134, "Причина пуска: Дискретный вход рюкзака № 7" },
            { (ReasonPuskOscNinja)135, "Причина пуска: Дискретный вход рюкзака № 8" },
            { (ReasonPuskOscNinja)136, "Причина пуска: Дискретный вход рюкзака № 9" },
            { (ReasonPuskOscNinja)137, "Причина пуска: Дискретный вход рюкзака № 10" },
            { (ReasonPuskOscNinja)138, "Причина пуска: Дискретный вход рюкзака № 11" },
            { (ReasonPuskOscNinja)139, "Причина пуска: Дискретный вход рюкзака № 12" },
            { (ReasonPuskOscNinja)140, "Причина пуска: Дискретный вход рюкзака № 13" },
            { (ReasonPuskOscNinja)141, "Причина пуска: Дискретный вход рюкзака № 14" },
        };

        /// <summary>
        /// Short labels for TDI_NINJA, with the same keys as ReasonListNinja.
        /// </summary>
        public static Dictionary<ReasonPuskOscNinja, string> ReasonShortListNinja = new Dictionary<ReasonPuskOscNinja, string>()
        {
            {ReasonPuskOscNinja.REASON_manual_start, "Manual" },
            {ReasonPuskOscNinja.REASON_MAX_I_OSC, "Imax"},
            {ReasonPuskOscNinja.REASON_MAX_U_OSC, "Umax"},
            {ReasonPuskOscNinja.REASON_MIN_I_OSC, "Imin"},
            {ReasonPuskOscNinja.REASON_MIN_U_OSC, "Umin"},
            { ReasonPuskOscNinja.REASON_do, "BP DI № 1" },           // сразу за ним идут дискретные входы (129-141)          
            { (ReasonPuskOscNinja)129, "BP DI № 2" },
            { (ReasonPuskOscNinja)130, "BP DI № 3" },
            { (ReasonPuskOscNinja)131, "BP DI № 4" },
            { (ReasonPuskOscNinja)132, "BP DI № 5" },
            { (ReasonPuskOscNinja)133, "BP DI № 6" },
            { (ReasonPuskOscNinja)134, "BP DI № 7" },
            { (ReasonPuskOscNinja)135, "BP DI № 8" },
            { (ReasonPuskOscNinja)136, "BP DI № 9" },
            { (ReasonPuskOscNinja)137, "BP DI № 10" },
            { (ReasonPuskOscNinja)138, "BP DI № 11" },
            { (ReasonPuskOscNinja)139, "BP DI № 12" },
            { (ReasonPuskOscNinja)140, "BP DI № 13" },
            { (ReasonPuskOscNinja)141, "BP DI № 14" },
        };

        /// <summary>
        /// Leaves every value field at its default and both reason strings null. Only the lookup
        /// tables and the two Calc methods are usable on such an object.
        /// </summary>
        public OscillInfomations()
        {
        }

        /// <summary>
        /// Maps a reason code to a short label by choosing a table from the device type. Any int
        /// can be cast to an enum in C#, so an undefined code passes the cast, fails ContainsKey
        /// and leaves "Unknown". A device type without a case also returns "Unknown". For example,
        /// TDI_NINJA with code 129 returns "BP DI № 2".
        /// </summary>
        public string CalcReaspnShort(TypeDeviceIris typeDeviceIris, int reason)
        {
            string result = "Unknown";

            // Each case casts the same int to that device's own enum, so one numeric code can give
            // different labels on different device types.
            switch(typeDeviceIris)
            {
                case TypeDeviceIris.TDI_1:
                    // The ContainsKey check comes before the indexer so that an unknown code keeps
                    // the default text instead of throwing KeyNotFoundException. The same pattern
                    // repeats in every case.
                    if(ReasonShortList.ContainsKey((ReasonPuskOsc)reason))
                    {
                        result = ReasonShortList[(ReasonPuskOsc)reason];
                    }
                    break;
                case TypeDeviceIris.TDI_NEW:
                    if (ReasonShortListNew.ContainsKey((ReasonPuskOscNewVershion)reason))
                    {
                        result = ReasonShortListNew[(ReasonPuskOscNewVershion)reason];
                    }
                    break;
                case TypeDeviceIris.TDI_NINJA:
                    if (ReasonShortListNinja.ContainsKey((ReasonPuskOscNinja)reason))
                    {
                        result = ReasonShortListNinja[(ReasonPuskOscNinja)reason];
                    }
                    break;
                case TypeDeviceIris.TDI_IRIS120:
                    if (ReasonShortListIris120.ContainsKey((ReasonPuskOscIris120)reason))
                    {
                        result = ReasonShortListIris120[(ReasonPuskOscIris120)reason];
                    }
                    break;
                case TypeDeviceIris.TDI_IRISDIN:
                    if (ReasonShortListIrisDin.ContainsKey((ReasonPuskOscIris120)reason))
                    {
                        result = ReasonShortListIrisDin[(ReasonPuskOscIris120)reason];
                    }
                    break;
                case TypeDeviceIris.TDI_ISOPT:
                    if (ReasonShortListIrisSOPT.ContainsKey((ReasonPuskOscIrisSOPT)reason))
                    {
                        result = ReasonShortListIrisSOPT[(ReasonPuskOscIrisSOPT)reason];
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Maps a reason code to long text the same way CalcReaspnShort does, returning "Unknown"
        /// for unknown codes or device types. For TDI_IRIS120, TDI_IRISDIN and TDI_ISOPT, a known
        /// code also gets a name from DiNameList appended. Only these three cases use DiNameList,
        /// so a null list or another device type gives the bare table text.
        /// </summary>
        public string CalcReaspnLong(TypeDeviceIris typeDeviceIris, int reason, List<string> DiNameList = null)
        {
            string result = "Unknown";

            switch (typeDeviceIris)
            {
                case TypeDeviceIris.TDI_1:
                    if(ReasonList.ContainsKey((ReasonPuskOsc)reason))
                    {
                        result = ReasonList[(ReasonPuskOsc)reason];
                    }
                    break;
                case TypeDeviceIris.TDI_NEW:
                    if (ReasonListNew.ContainsKey((ReasonPuskOscNewVershion)reason))
                    {
                        result = ReasonListNew[(ReasonPuskOscNewVershion)reason];
                    }
                    break;
                case TypeDeviceIris.TDI_NINJA:
                    if (ReasonListNinja.ContainsKey((ReasonPuskOscNinja)reason))
                    {
                        result = ReasonListNinja[(ReasonPuskOscNinja)reason];
                    }
                    break;
                case TypeDeviceIris.TDI_IRIS120:
                    // The name lookup runs only after the code is found in the table, so an
                    // unknown code never gets a name appended, even when the index would be in
                    // range.
                    if (ReasonListIris120.ContainsKey((ReasonPuskOscIris120)reason))
                    {
                        result = ReasonListIris120[(ReasonPuskOscIris120)reason];
                        // Codes below 128 give a negative index and skip the append. Worked
                        // example: code 130 gives index 2, so "Причина пуска: DI2. " is followed
                        // by DiNameList[2] when the list has at least three entries.
                        int index = reason - 128;
                        // All three conditions guard the indexer: a negative index, a null list or
                        // a short list each leave the table text unchanged instead of throwing.
                        if (index >= 0 && DiNameList != null && index < DiNameList.Count)
                        {
                            // The name is added straight after the table text with no separator,
                            // so any spacing comes from the trailing ". " or space in the table
                            // string.
                            result += DiNameList[index];
                        }
                    }
                    break;
                case TypeDeviceIris.TDI_IRISDIN:
                    // This case differs from IRIS120 only in the table it reads. Code 143 is only
                    // present here, and with index 15 it needs at least 16 names before one is
                    // appended.
                    if (ReasonListIrisDin.ContainsKey((ReasonPuskOscIris120)reason))
                    {
                        result = ReasonListIrisDin[(ReasonPuskOscIris120)reason];
                        int index = reason - 128;
                        if(index >= 0 && DiNameList != null && index < DiNameList.Count)
                        {
                            result += DiNameList[index];
                        }
                    }
                    break;
                case TypeDeviceIris.TDI_ISOPT:
                    // The same index rule applies to ISOPT. Its protection codes are meant to fall
                    // below 128 and get no name. An input code such as 142 appends DiNameList[14]
                    // if the list has 15 or more entries.
                    if (ReasonListIrisSOPT.ContainsKey((ReasonPuskOscIrisSOPT)reason))
                    {
                        result = ReasonListIrisSOPT[(ReasonPuskOscIrisSOPT)reason];
                        int index = reason - 128;
                        if (index >= 0 && DiNameList != null && index < DiNameList.Count)
                        {
                            result += DiNameList[index];
                        }
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// инициализация по байтам из файла
        /// </summary>
        /// <param name="data"></param>
        /// <param name="offset"></param>
        public OscillInfomations(byte[] data, int offset, TypeDeviceIris typeDeviceIris, List<string> DiNameList = null)
        {
            // Flipped to true only after the whole header is read and both range checks pass.
            // Every other path reaches the throw below.
            bool isValid = false;
            UInt64 timein = 0;
            // Fewer bytes from offset leave isValid false and end in the same exception as an
            // out-of-range header.
            if (data.Length - offset >= CountByteOscillograms)
            {

                // Reads the first 8 bytes as a 64-bit value. Every read is followed by moving the
                // offset past the bytes it used, so the order of reads fixes the header layout.
                timein = Convert.GetDDWordInd(data, offset);    // прочитали 8 байт
                // The raw value is kept only through this conversion, and timein itself is not
                // stored.
                dateTimeFile = Convert.FromUnixTime(timein);
                offset += sizeof(UInt64);

                // The value is read through GetDWordInd and narrowed to 32 bits. It is checked
                // against 60000 below, which in 0.1 ms units is 6000 ms.
                durationOsc = (UInt32)Convert.GetDWordInd(data, offset);    // длительность осциллограмма в 0.1мс
                offset += sizeof(UInt32);

                // This field is compared against 65536 below, so larger stated sizes reject the
                // whole header.
                sizeFile = (UInt32)Convert.GetDWordInd(data, offset);    // размер файла
                offset += sizeof(UInt32);

                // A single unsigned byte, so the code is always 0..255. That range covers every
                // cast key from 129 to 143 in the tables.
                reason = data[offset];
                // Both texts come from the same code. DiNameList is passed only to the long form,
                // so the short label never contains a caller-supplied name.
                reasonStr = CalcReaspnLong(typeDeviceIris, reason, DiNameList);
                reasonStrShort = CalcReaspnShort(typeDeviceIris, reason);
                // A single-byte field, so the offset advances by one, not by a sizeof expression.
                offset++;

                // Read at the offset just past the reason byte, which is 17 bytes after the
                // starting offset.
                oscNum = (UInt16)Convert.GetWord(data, offset);
                offset += sizeof(UInt16);

                // Inclusive limits: a duration of 59999 passes and 60000 fails, while a size of
                // 65536 passes and 65537 fails. The fields are already assigned at this point, but
                // a failing header ends in the throw, so no caller gets the object.
                if ((durationOsc >= 60000) || (sizeFile > 65536ul))
                {
                    isValid = false;
                }
                else
                {
                    isValid = true;
                }
            }
            // A single throw covers both a buffer that is too short and values out of range.
            // Callers cannot tell the two cases apart from the exception type or its message.
            if (!isValid)
            {
                // A plain Exception is thrown, so callers that want to skip bad headers must catch
                // Exception itself. A null data array fails earlier with NullReferenceException at
                // data.Length.
                throw new Exception("Not valid Osc header!");
            }

        }
        /// <summary>
        /// Sets only size, duration and time. The reason stays 0, the number stays 0 and both
        /// reason strings stay null, and neither the size nor the duration limits of the parsing
        /// constructor are applied.
        /// </summary>
        public OscillInfomations(uint sizeFile, uint durationOsc, DateTime dateTimeFile)
        {
            this.sizeFile = sizeFile;
            this.durationOsc = durationOsc;
            this.dateTimeFile = dateTimeFile;

        }
    }
}
