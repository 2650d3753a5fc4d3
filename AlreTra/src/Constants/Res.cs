/*
 * Snake_case result key names grouped by prefix. The os and oe keys cover temperature, absolute
 * humidity and relative humidity after heat exchange; the ds and de keys cover efficiency,
 * pressure drop and condensation.
 */
namespace Constants
{
    public class Res
    {
        public const string OSRelTempAfterHeatExchange = "os_temperature_after_heat_exchange";

        public const string OSAbsHum = "os_absolute_humidity";

        public const string OSRelHumAfterHeatExchange = "os_relative_humidity_after_heat_exchange";

        public const string OERelTempAfterHeatExchange = "oe_temperature_after_heat_exchange";

        public const string OEAbsHum = "oe_absolute_humidity";

        public const string OERelHumAfterHeatExchange = "oe_relative_humidity_after_heat_exchange";



        /// <summary>
        /// Only the ds group also has heat recovery keys, in wet and dry forms; the de group stops
        /// at efficiency, pressure drop and condensation.
        /// </summary>
        public const string DSEffDry = "ds_exchange_efficiency_dry";

        public const string DSEffWet = "ds_exchange_efficiency_wet";

        public const string DSHeatRecoveryWet = "ds_heat_recovery_wet";

        public const string DSHeatRecoveryDry = "ds_heat_recovery_dry";

        public const string DSPressDrop = "ds_pressure_drop";

        public const string DSCond = "ds_condansation";



        public const string DEEffDry = "de_exchange_efficiency_dry";

        public const string DEEffWet = "de_exchange_efficiency_wet";

        public const string DEPressDrop = "de_pressure_drop";

        public const string DECond = "de_condansation";
    }
}
