/*
 * Validates one season's supply and extract air and turns them into the inlet values that the
 * exchanger performance classes build on. The constructor picks the winter or summer season and
 * throws on bad or mismatched input. It then maps supply and extract onto H (the colder inlet) and
 * C (the warmer inlet), and derives airflow, absolute humidity, enthalpy, wet-bulb temperature and
 * mass flow for each side. This class leaves the output, face-velocity, pressure-drop and
 * condensation members unset for derived classes such as EnthalpyCalculations to fill.
 */
using System;
using AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.DTO;
using AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.Environment;
using AlreTra.Models.Support;

namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm
{
    /// <summary>
    /// Pairs a value for the heated stream (H), the one with the colder inlet, with the one for
    /// the cooled stream (C). Which of supply and extract is H depends on the season.
    /// </summary>
    public class HC
    {
        /// <summary>
        /// Both fields are 0 after the parameterless constructor until a caller assigns them.
        /// </summary>
        public double H;
        public double C;

        /// <summary>
        /// Lets a caller create an empty pair and set H and C separately, as the Output pairs below
        /// are filled.
        /// </summary>
        public HC()
        {
        }

        public HC(double h, double c)
        {
            this.H = h;
            this.C = c;
        }
    }

    public class Calculations
    {
        /// <summary>
        /// These are standard airflows, not corrected for temperature. MassFlow is taken from them,
        /// while InputAirflow corrects them to the inlet temperatures.
        /// </summary>
        public HC StandardAirflow { get; set; }

        public HC InputTemperature { get; set; }

        public HC InputRelativeHumidity { get; set; }

        public HC InputAirflow { get; set; }

        public HC InputAbsoluteHumidity { get; set; }

        public HC InputEnthalpy { get; set; }

        public HC InputWetBulbTemperature { get; set; }

        public HC MassFlow { get; set; }

        /// <summary>
        /// The base constructor never assigns FaceAirVelocity or AirPressureDrop, so they stay null
        /// until a derived class sets them.
        /// </summary>
        public HC FaceAirVelocity { get; set; }

        public HC AirPressureDrop { get; set; }

        /// <summary>
        /// This pair starts empty because derived classes write single sides, such as
        /// Condensation.C, without creating the pair.
        /// </summary>
        public HC Condensation { get; set; } = new HC();

        public HC OutputTemperature { get; set; } = new HC();

        public HC OutputRelativeHumidity { get; set; } = new HC();

        public HC OutputAirflow { get; set; } = new HC();

        public HC OutputAbsoluteHumidity { get; set; } = new HC();

        public HC OutputEnthalpy { get; set; } = new HC();

        public HC OutputWetBulbTemperature { get; set; } = new HC();

        public Calculations(Input input, bool isWinter, bool isEnthalpy)
        {
            Season season;
            if (isWinter)
                season = input.Seasons.Winter;
            else
                season = input.Seasons.Summer;

            // The bounds are inclusive, so temperatures of exactly -50 or 80 pass. Zero airflow or
            // humidity is also accepted here.
            if (season.Supply.StandardAirflow < 0 || season.Extract.StandardAirflow < 0 ||
                season.Supply.Temperature < -50 || season.Supply.Temperature > 80 ||
                season.Extract.Temperature < -50 || season.Extract.Temperature > 80 ||
                season.Supply.RelativeHumidity < 0 || season.Extract.RelativeHumidity < 0)
                throw new Exception("heat_exchanger_input_values");

            // Example: 900/1000 = 0.9 passes, while 500/1000 = 0.5 throws. A zero extract airflow
            // with a positive supply airflow gives an infinite ratio and throws.
            if (season.Supply.StandardAirflow / season.Extract.StandardAirflow < 0.6 ||
                season.Supply.StandardAirflow / season.Extract.StandardAirflow > 1.5)
                throw new Exception("heat_exchanger_supply_extract_ratio");

            // In winter the outside supply air is the cold side and the extract air the hot side.
            // In summer the roles swap, so H is always the colder inlet, the one that is heated.
            if (isWinter)
            {
                // The comparison is strict, so equal supply and extract temperatures throw.
                if (season.Supply.Temperature < season.Extract.Temperature)
                {
                    StandardAirflow = new HC(season.Supply.StandardAirflow, season.Extract.StandardAirflow);
                    InputTemperature = new HC(season.Supply.Temperature, season.Extract.Temperature);
                    InputRelativeHumidity = new HC(season.Supply.RelativeHumidity, season.Extract.RelativeHumidity);
                }
                else
                    throw new Exception("heat_exchanger_input_temperature_heating");
            }
            else
            {
                // The comparison is strict here as well: an extract as warm as the supply throws.
                if (season.Supply.Temperature > season.Extract.Temperature)
                {
                    StandardAirflow = new HC(season.Extract.StandardAirflow, season.Supply.StandardAirflow);
                    InputTemperature = new HC(season.Extract.Temperature, season.Supply.Temperature);
                    InputRelativeHumidity = new HC(season.Extract.RelativeHumidity, season.Supply.RelativeHumidity);
                }
                else
                    throw new Exception("heat_exchanger_input_temperature_cooling");
            }

            // This check runs after the H/C mapping, so both streams need at least 1% relative
            // humidity whatever the season.
            if (isEnthalpy)
                if (InputRelativeHumidity.H < 1 || InputRelativeHumidity.C < 1)
                    throw new Exception("heat_exchanger_relative_humidity_low");

            InputAirflow = new HC(AirflowForAnyTemperature.CalculateAirflow(StandardAirflow.H, InputTemperature.H),
                AirflowForAnyTemperature.CalculateAirflow(StandardAirflow.C, InputTemperature.C));

            InputAbsoluteHumidity = new HC(Physics.CalculateAbsoluteHumidity(InputRelativeHumidity.H, InputTemperature.H),
                Physics.CalculateAbsoluteHumidity(InputRelativeHumidity.C, InputTemperature.C));

            // Enthalpy must be computed before the wet-bulb step below, which takes it as input.
            InputEnthalpy = new HC(Physics.CalculateEnthalpyByRH(InputRelativeHumidity.H, InputTemperature.H),
                Physics.CalculateEnthalpyByRH(InputRelativeHumidity.C, InputTemperature.C));

            InputWetBulbTemperature = new HC(WetBulbTemperature.CalculateWetBulbTemperature(InputEnthalpy.H, InputTemperature.H),
                WetBulbTemperature.CalculateWetBulbTemperature(InputEnthalpy.C, InputTemperature.C));

            // Because mass flow comes from standard airflow, it does not change with the inlet
            // temperature.
            MassFlow = new HC(MassAirFlow.CalculateMassAirFlow(StandardAirflow.H), MassAirFlow.CalculateMassAirFlow(StandardAirflow.C));
        }
    }
}
