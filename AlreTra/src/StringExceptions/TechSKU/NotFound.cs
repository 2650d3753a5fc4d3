/*
 * Message keys for a tech SKU that cannot be found, one per exchanger type or calculation. All
 * share the prefix tech_sku_not_found_ followed by the subject.
 */
namespace StringExceptions.TechSKU
{
    public class NotFound
    {
        // counter, cros,rot calc
        public const string Counterflow = "tech_sku_not_found_heat_exchanger_counterflow";
        public const string Crossflow = "tech_sku_not_found_heat_exchanger_crossflow";
        public const string Rotary = "tech_sku_not_found_heat_exchanger_rotary";
        /// <summary>
        /// Product is the only key here not tied to a heat-exchanger type.
        /// </summary>
        public const string Product = "tech_sku_not_found_product";

        // rot enthalpy calc
        public const string RotaryEnthalpy = "tech_sku_not_found_heat_exchanger_rotary_enthalpy";

        // counter, cross enthalpy calc
        public const string CounterflowEnthalpy = "tech_sku_not_found_heat_exchanger_counterflow_enthalpy";
        public const string CrossflowEnthalpy = "tech_sku_not_found_heat_exchanger_crossflow_enthalpy";
        /// <summary>
        /// Generic enthalpy key, alongside the counterflow- and crossflow-specific ones above it.
        /// </summary>
        public const string ExchangerEnthalpy = "tech_sku_not_found_heat_exchanger_enthalpy";
    }
}
