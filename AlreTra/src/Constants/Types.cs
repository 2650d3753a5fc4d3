/*
 * String names for exchanger types and attributes. Some are table-style snake_case names; others
 * are display-style labels with spaces and capitals, such as Integrated VSD. Comparisons against
 * them therefore depend on exact case and spacing.
 */
namespace Constants
{
    public class Types
    {
        public const string Counterflow = "counterflow";
        public const string Counterflow_eri = "counterflow_eri";
        public const string Crossflow = "crossflow";
        public const string Rotary = "rotary";
        public const string Regenerative = "Regenerative";
        public const string Recuperative = "Recuperative";
        public const string Integrated = "Integrated VSD";
        public const string VisualFilterWarning = "Visual filter warning";
        public const string B = "B";

        /// <summary>
        /// These three values equal the class names in AlreTra.Models.DB for the enthalpy exchanger
        /// entries.
        /// </summary>
        public const string RotaryEnthalpy = "heat_exchangers_rotary_enthalpy";
        public const string CrossflowEnthalpy = "heat_exchangers_crossflow_enthalpy";
        public const string CounterflowEnthalpy = "heat_exchangers_counterflow_enthalpy";

        public const string TechSku = "TechSku";
    }

    public class TypesAttributes
    {
        
        /// <summary>
        /// Same value as Types.RotaryEnthalpy; the others are snake_case attribute keys for air
        /// pressure drop, water coolers and cooling process temperatures.
        /// </summary>
        public const string RotaryEnrhalpy = "heat_exchangers_rotary_enthalpy";
        public const string AirPressureDropToHigh = "air_pressure_drop_too_high";
        public const string CoolersWaterLodDifference = "coolers_water_logarithmic_difference";
        public const string CoolersWaterMaxPower = "coolers_water_max_power";
        public const string CoolersWaterTemp = "coolers_water_temperature";
        public const string CoolersWaterPressureDrop = "coolers_water_water_pressure_drop";
        public const string CoolingTempCoolantO = "cooling_process_temperature_coolant_output";
        public const string CoolingTempIO = "cooling_process_temperature_input_output";
    }
}
