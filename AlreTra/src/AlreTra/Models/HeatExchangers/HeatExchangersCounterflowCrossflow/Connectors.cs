/*
 * Converts database rows for the four exchanger kinds (counterflow and crossflow, each with and
 * without moisture transfer) into the DTOs that the calculation classes read. Each method copies
 * the columns one to one, with no conversion or validation. The two plain methods fill
 * HeatExchanger, and the two enthalpy methods fill HeatExchangerEnthalpy, which adds three
 * humidity-efficiency coefficients. The SelectionManual classes call these after looking up a row
 * by tech_sku, and they keep the row itself as Technical beside the computed results.
 */
using AlreTra.Models.DB;
using AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.DTO;

namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow
{
    public static class Connectors
    {
        /// <summary>
        /// Copies the ten shared columns. A column added to the row must be mapped here and in
        /// CrossflowToDTO, or the DTO property keeps its default of 0 or null and the calculations
        /// read that default.
        /// </summary>
        public static HeatExchanger CounterflowToDTO(heat_exchangers_counterflow exchanger)
        {
            // The initializer sets every HeatExchanger property, so none is left at its default.
            return new HeatExchanger
            {
                TechSku = exchanger.tech_sku,
                EdgeDimension = exchanger.edge_dimension,
                ReferencePoint1OfAirPressure = exchanger.reference_point_1_of_air_pressure,
                ReferencePoint1OfAirVelocity = exchanger.reference_point_1_of_air_velocity,
                ReferencePoint2OfAirPressure = exchanger.reference_point_2_of_air_pressure,
                ReferencePoint2OfAirVelocity = exchanger.reference_point_2_of_air_velocity,
                MassFlowCoefficientOfTemperatureEfficiency = exchanger.mass_flow_coefficient_of_temperature_efficiency,
                MaximumTemperatureEfficiency = exchanger.maximum_temperature_efficiency,
                ReferencePointOfTemperatureEfficiency = exchanger.reference_point_of_temperature_efficiency,
                VelocityCoefficientOfTemperatureEfficiency = exchanger.velocity_coefficient_of_temperature_efficiency,
            };
        }

        /// <summary>
        /// Copies the same ten columns as CounterflowToDTO plus the three humidity coefficients.
        /// EnthalpyCalculations combines these coefficients with face velocity and both mass flows
        /// to get the empirical humidity efficiency of the heated side.
        /// </summary>
        public static HeatExchangerEnthalpy CounterflowEnthalpyToDTO(heat_exchangers_counterflow_enthalpy exchanger)
        {
            return new HeatExchangerEnthalpy
            {
                TechSku = exchanger.tech_sku,
                EdgeDimension = exchanger.edge_dimension,
                ReferencePoint1OfAirPressure = exchanger.reference_point_1_of_air_pressure,
                ReferencePoint1OfAirVelocity = exchanger.reference_point_1_of_air_velocity,
                ReferencePoint2OfAirPressure = exchanger.reference_point_2_of_air_pressure,
                ReferencePoint2OfAirVelocity = exchanger.reference_point_2_of_air_velocity,
                MassFlowCoefficientOfTemperatureEfficiency = exchanger.mass_flow_coefficient_of_temperature_efficiency,
                MaximumTemperatureEfficiency = exchanger.maximum_temperature_efficiency,
                ReferencePointOfTemperatureEfficiency = exchanger.reference_point_of_temperature_efficiency,
                VelocityCoefficientOfTemperatureEfficiency = exchanger.velocity_coefficient_of_temperature_efficiency,
                MassFlowCoefficientOfHumidityEfficiency = exchanger.mass_flow_coefficient_of_humidity_efficiency,
                ReferencePointOfHumidityEfficiency = exchanger.reference_point_of_humidity_efficiency,
                VelocityCoefficientOfHumidityEfficiency = exchanger.velocity_coefficient_of_humidity_efficiency
            };
        }

        /// <summary>
        /// The crossflow mapping is identical to the counterflow one. The two exchanger types
        /// therefore share one calculation path and differ only in their stored coefficient values.
        /// </summary>
        public static HeatExchanger CrossflowToDTO(heat_exchangers_crossflow exchanger)
        {
            return new HeatExchanger
            {
                TechSku = exchanger.tech_sku,
                EdgeDimension = exchanger.edge_dimension,
                ReferencePoint1OfAirPressure = exchanger.reference_point_1_of_air_pressure,
                ReferencePoint1OfAirVelocity = exchanger.reference_point_1_of_air_velocity,
                ReferencePoint2OfAirPressure = exchanger.reference_point_2_of_air_pressure,
                ReferencePoint2OfAirVelocity = exchanger.reference_point_2_of_air_velocity,
                MassFlowCoefficientOfTemperatureEfficiency = exchanger.mass_flow_coefficient_of_temperature_efficiency,
                MaximumTemperatureEfficiency = exchanger.maximum_temperature_efficiency,
                ReferencePointOfTemperatureEfficiency = exchanger.reference_point_of_temperature_efficiency,
                VelocityCoefficientOfTemperatureEfficiency = exchanger.velocity_coefficient_of_temperature_efficiency,
            };
        }

        /// <summary>
        /// The argument must not be null, because the first property read dereferences it. This is
        /// why each SelectionManual constructor checks its lookup result before calling.
        /// </summary>
        public static HeatExchangerEnthalpy CrossflowEnthalpyToDTO(heat_exchangers_crossflow_enthalpy exchanger)
        {
            return new HeatExchangerEnthalpy
            {
                TechSku = exchanger.tech_sku,
                EdgeDimension = exchanger.edge_dimension,
                ReferencePoint1OfAirPressure = exchanger.reference_point_1_of_air_pressure,
                ReferencePoint1OfAirVelocity = exchanger.reference_point_1_of_air_velocity,
                ReferencePoint2OfAirPressure = exchanger.reference_point_2_of_air_pressure,
                ReferencePoint2OfAirVelocity = exchanger.reference_point_2_of_air_velocity,
                MassFlowCoefficientOfTemperatureEfficiency = exchanger.mass_flow_coefficient_of_temperature_efficiency,
                MaximumTemperatureEfficiency = exchanger.maximum_temperature_efficiency,
                ReferencePointOfTemperatureEfficiency = exchanger.reference_point_of_temperature_efficiency,
                VelocityCoefficientOfTemperatureEfficiency = exchanger.velocity_coefficient_of_temperature_efficiency,
                MassFlowCoefficientOfHumidityEfficiency = exchanger.mass_flow_coefficient_of_humidity_efficiency,
                ReferencePointOfHumidityEfficiency = exchanger.reference_point_of_humidity_efficiency,
                VelocityCoefficientOfHumidityEfficiency = exchanger.velocity_coefficient_of_humidity_efficiency
            };
        }
    }
}
