/*
 * String constants used as exception messages across the heat-exchanger calculations, grouped by
 * the comments naming their users. Most are lower-case snake_case keys rather than readable text.
 * Physics throws two of them: the wet-bulb iteration limit and the steam-pressure temperature
 * range.
 */
namespace StringExceptions
{
    public class Common
    {
        // HeatExchangersController
        public const string ProductTypeNotFound = "product_type_not_found";

        // Common
        public const string ExchangerAirVelHigh = "heat_exchanger_air_velocity_high";
        public const string ExchangerAirVelLow = "heat_exchanger_air_velocity_low";
        public const string ExchangerHumidityEfficiency = "heat_exchanger_input_humidity_efficiency";
        public const string ExchangerTempEfficiency = "heat_exchanger_input_temperature_efficiency";
        /// <summary>
        /// Thrown by CalculateWetBulbTemperature once the bisection passes 1000 iterations without
        /// landing within 0.05 of the target enthalpy.
        /// </summary>
        public const string ExchangeBulbTempLoop = "heat_exchanger_wet_bulb_temperature_loop";
        public const string ExchangerAbsHumidity = "heat_exchanger_absolute_humidity";
        public const string ExchangerInValues = "heat_exchanger_input_values";
        public const string ExchangerSupplyExtractRatio = "heat_exchanger_supply_extract_ratio";
        public const string ExchangerInTempHeat = "heat_exchanger_input_temperature_heating";
        public const string ExchangerInTempCool = "heat_exchanger_input_temperature_cooling";
        public const string ExchangerRelativeHumidityLow = "heat_exchanger_relative_humidity_low";
        public const string ExchangerRelativeHumidityLoopError = "heat_exchanger_relative_humidity_loop_error";

        // RotaryAirHeatRecoveryDevicesController
        public const string RotaryResVal = "heat_exchangers_rotary_results_validation";
        /// <summary>
        /// Face-velocity keys for the rotary group, separate from the general air-velocity keys at
        /// the start of the Common group.
        /// </summary>
        public const string RotaryAirVelHigh = "heat_exchanger_face_air_velocity_too_high";
        public const string RotaryAirVelLow = "heat_exchanger_face_air_velocity_too_low";
        public const string RotaryIntersectionLoop = "heat_exchanger_intersection_loop";
        /// <summary>
        /// Unlike its neighbours, this value is a readable sentence rather than a snake_case key.
        /// </summary>
        public const string BoundConditionsAbsHumAreFalse = "Boundary conditions of absolute humidity are false";

        // HE_Rotary Calc 
        public const string RotaryEnthalpyDB = "heat_exchangers_rotary_enthalpy_database_exception";
        public const string RotaryEnthalpyIncorrectInput = "heat_exchangers_rotary_enthalpy_incorrect_input_values";
        /// <summary>
        /// Thrown by CalculatePressureSaturatedSteam for temperatures outside the range above -50
        /// and up to 100. The humidity, enthalpy and wet-bulb methods built on it reach it too.
        /// </summary>
        public const string PressSaturatedSteamTempOutOfRange = "pressure_saturated_steam_temperature_out_of_range";
        public const string RotaryExtractTemp = "heat_exchangers_rotary_extract_temperature";
        public const string RotarySupplyTemp = "heat_exchangers_rotary_supply_temperature";

        // HE_Plain Calc
        public const string SyncError = "Syncronization error\n\n";
    }
}
