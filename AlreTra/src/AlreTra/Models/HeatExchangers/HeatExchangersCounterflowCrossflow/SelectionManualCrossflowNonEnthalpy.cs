/*
 * Finds the plain crossflow exchanger whose tech_sku matches the input and runs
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
    public class SelectionManualCrossflowNonEnthalpy
    {
        public Input Input { get; set; }

        public ResultsCrossflowNonEnthalpy Results { get; set; }

        public SelectionManualCrossflowNonEnthalpy(Input input)
        {
            Input = input;

            using (var context = new DatabaseConnection())
            {
                // If several rows share the tech_sku, the first row returned is used.
                var technical = context.heat_exchangers_crossflow.FirstOrDefault(h => h.tech_sku == input.TechSku);
                if (technical == null)
                    throw new Exception("tech_sku_not_found_heat_exchanger_crossflow");

                var heatExchanger = Connectors.CrossflowToDTO(technical);

                Results = new ResultsCrossflowNonEnthalpy
                {
                    Technical = technical,
                    Summer = input.Seasons.Summer == null ? null : new NonEnthalpyCalculations(input, heatExchanger, false),
                    Winter = input.Seasons.Winter == null ? null : new NonEnthalpyCalculations(input, heatExchanger, true)
                };
            }
        }
    }
}
