/*
 * Finds the crossflow enthalpy exchanger whose tech_sku matches the input and runs
 * EnthalpyCalculations for each season that is present. A missing season leaves its result null.
 * The calculations run inside the using block, so any exception they throw still disposes the
 * database context first.
 */
using System;
using System.Linq;
using AlreTra.Models.DB;
using AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm;

namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow
{
    public class SelectionManualCrossflowEnthalpy
    {
        public Input Input { get; set; }

        public ResultsCrossflowEnthalpy Results { get; set; }

        public SelectionManualCrossflowEnthalpy(Input input)
        {
            Input = input;

            using (var context = new DatabaseConnection())
            {
                // If several rows share the tech_sku, the first row returned is used.
                var technical = context.heat_exchangers_crossflow_enthalpy.FirstOrDefault(h => h.tech_sku == input.TechSku);
                if (technical == null)
                    throw new Exception("tech_sku_not_found_heat_exchanger_crossflow_enthalpy");

                var heatExchanger = Connectors.CrossflowEnthalpyToDTO(technical);

                Results = new ResultsCrossflowEnthalpy
                {
                    Technical = technical,
                    Summer = input.Seasons.Summer == null ? null : new EnthalpyCalculations(input, heatExchanger, false),
                    Winter = input.Seasons.Winter == null ? null : new EnthalpyCalculations(input, heatExchanger, true)
                };
            }
        }
    }
}
