/*
 * Holds one exchanger's stored data: its edge dimension, which sets the face velocity together
 * with the input width, two pairs of pressure and velocity reference points for the pressure drop,
 * and the temperature-efficiency coefficients.
 */
namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.DTO
{
    public class HeatExchanger
    {
        public string TechSku { get; set; }

        public double EdgeDimension { get; set; }

        public double ReferencePoint1OfAirPressure { get; set; }

        public double ReferencePoint1OfAirVelocity { get; set; }

        public double ReferencePoint2OfAirPressure { get; set; }

        public double ReferencePoint2OfAirVelocity { get; set; }

        public double ReferencePointOfTemperatureEfficiency { get; set; }

        public double VelocityCoefficientOfTemperatureEfficiency { get; set; }

        public double MassFlowCoefficientOfTemperatureEfficiency { get; set; }

        public double MaximumTemperatureEfficiency { get; set; }
    }
}
