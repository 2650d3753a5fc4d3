/*
 * Finds the plain counterflow exchanger whose tech_sku matches the input and runs
 * NonEnthalpyCalculations for each season that is present. A missing season leaves its result
 * null. Because the calculations run inside the using block, their exceptions still dispose the
 * database context on the way out.
 */
using System;
using System.Linq;
using AlreTra.Models.DB;
using AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm;

namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow
{
    public class SelectionManualCounterflowNonEnthalpy
    {
        public Input Input { get; set; }

        public ResultsCounterflowNonEnthalpy Results { get; set; }

        public SelectionManualCounterflowNonEnthalpy(Input input)
        {
            Input = input;

            using (var context = new DatabaseConnection())
            {
                // If several rows share the tech_sku, the first row returned is used.
                var technical = context.heat_exchangers_counterflow.FirstOrDefault(h => h.tech_sku == input.TechSku);
                if (technical == null)
                    throw new Exception("tech_sku_not_found_heat_exchanger_counterflow");

                var heatExchanger = Connectors.CounterflowToDTO(technical);

                Results = new ResultsCounterflowNonEnthalpy
                {
                    Technical = technical,
                    Summer = input.Seasons.Summer == null ? null : new NonEnthalpyCalculations(input, heatExchanger, false),
                    Winter = input.Seasons.Winter == null ? null : new NonEnthalpyCalculations(input, heatExchanger, true)
                };
            }
        }
    }
}
