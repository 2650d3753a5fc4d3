/*
 * Bundles the counterflow enthalpy row with its summer and winter results. A season is null when
 * the input omitted it.
 */
using AlreTra.Models.DB;
using AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm;

namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow
{
    public class ResultsCounterflowEnthalpy
    {
        public heat_exchangers_counterflow_enthalpy Technical { get; set; }

        public EnthalpyCalculations Summer { get; set; }

        public EnthalpyCalculations Winter { get; set; }
    }
}
