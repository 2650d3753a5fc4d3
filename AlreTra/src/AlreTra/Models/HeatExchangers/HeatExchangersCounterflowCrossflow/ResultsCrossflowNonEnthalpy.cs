/*
 * Bundles the plain crossflow row with its summer and winter results. A season is null when the
 * input omitted it.
 */
using AlreTra.Models.DB;
using AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm;

namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow
{
    public class ResultsCrossflowNonEnthalpy
    {
        public heat_exchangers_crossflow Technical { get; set; }

        public NonEnthalpyCalculations Summer { get; set; }

        public NonEnthalpyCalculations Winter { get; set; }
    }
}
