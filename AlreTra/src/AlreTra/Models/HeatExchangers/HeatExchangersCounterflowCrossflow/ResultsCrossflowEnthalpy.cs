/*
 * Bundles the crossflow enthalpy row with its summer and winter results. A season is null when the
 * input omitted it.
 */
using AlreTra.Models.DB;
using AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm;

namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow
{
    public class ResultsCrossflowEnthalpy
    {
        public heat_exchangers_crossflow_enthalpy Technical { get; set; }

        public EnthalpyCalculations Summer { get; set; }

        public EnthalpyCalculations Winter { get; set; }
    }
}
