/*
 * Adds the three humidity-efficiency coefficients that EnthalpyCalculations reads for the heated
 * side's empirical humidity efficiency.
 */
namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.DTO
{
    public class HeatExchangerEnthalpy : HeatExchanger
    {
        public double ReferencePointOfHumidityEfficiency { get; set; }

        public double VelocityCoefficientOfHumidityEfficiency { get; set; }

        public double MassFlowCoefficientOfHumidityEfficiency { get; set; }
    }
}
