/*
 * Computes, for one season, the outlet state of two air streams through a rotary heat exchanger:
 * temperatures, humidities, enthalpies, efficiencies, heat and moisture recovery, and pressure
 * drop. The constructor puts the season's supply and extract data into H and C pairs, then runs
 * CalculateRecuperator and FinalValidation, so a finished object holds all results or construction
 * threw. CalculateEfficiencyDry sets the inlet values that every later step reads.
 * IsProcessWithCondensation then chooses a dry path, or a wet path whose steps each depend on the
 * one before. The wet path intersects lines built by the helper classes below and bisects back
 * toward saturation through IntersectionPoint.
 */
using System;
using AlreTra.Models.Support;
using System.Collections.Generic;
using AlreTra.Models.DB;

namespace AlreTra.Models.HeatExchangers.HeatExchangersRotary
{
    /// <summary>
    /// Every pair is read through .H and .C. H is the stream whose outlet temperature moves toward
    /// the C inlet temperature by the H efficiency, and C is the stream that moves toward the H
    /// inlet temperature by the C efficiency.
    /// </summary>
    public class Calculations
    {
        //global constants
        public const double StandardAirDensity = 1.2; //kg/m3
        public const double AirPressure = 101325; //Pa
        public const double WaterSpecificHeat = 4233;

        //private variables
        private heat_exchangers_rotary _tech;
        /// <summary>
        /// Holds the constructor's season string. Only the exact value "winter" allows condensation
        /// in IsProcessWithCondensation and selects the winter key mapping in ResultsNrvuBvu; any
        /// other value takes the summer mapping there.
        /// </summary>
        private string Season;
        #region input fields

        /*
        Input values
        */
        public HC StandardAirflow { get; set; }

        public HC InputTemperature { get; set; }

        public HC InputRelativeHumidity { get; set; }

        /// <summary>
        /// Squared into the face area used for FaceAirVelocity. That area term is halved, so each
        /// stream is given half of the rotor's circular face.
        /// </summary>
        public double RotorDiameter { get; private set; }

        /// <summary>
        /// The two pressure and velocity reference points define the curve in
        /// CalculateAirPressureDrop. Their velocities must be nonzero and different, or the
        /// coefficients divide by zero.
        /// </summary>
        public double AirPressurePoint1 { get; private set; }

        public double AirVelocityPoint1 { get; private set; }

        public double AirPressurePoint2 { get; private set; }

        public double AirVelocityPoint2 { get; private set; }

        #endregion

        #region calculation fields
        /// <summary>
        /// Airflow at the inlet temperatures, from CalculateAirflow; it drives FaceAirVelocity.
        /// </summary>
        public HC InputAirflow { get; set; }

        public HC InputAbsoluteHumidity { get; set; }

        public HC InputEnthalpy { get; set; }

        public HC InputWetBulbTemperature { get; set; }

        /// <summary>
        /// StandardAirflow times StandardAirDensity. Its H to C ratio also enters both efficiency
        /// formulas.
        /// </summary>
        public HC MassFlow { get; set; }

        public HC FaceAirVelocity { get; set; }

        /// <summary>
        /// In percent. FinalValidation rejects either side outside 0 to 100.
        /// </summary>
        public HC TemperatureEfficiencyDry { get; set; }

        /// <summary>
        /// On the dry path this equals the dry efficiency. On the wet path it is recomputed from
        /// the resulting outlet temperatures.
        /// </summary>
        public HC TemperatureEfficiencyWet { get; set; }

        public HC OutputAirflow { get; set; }

        public HC OutputWetBulbTemperature { get; set; }

        public HC HeatRecoveryWet { get; set; }

        public HC AirPressureDrop { get; set; }

        /// <summary>
        /// Base value of the efficiency formula in CalculateEfficiencyDry. It is the H result
        /// exactly when the face velocities are 1.55 and 1.7, the mass flows are equal and
        /// RotationSpeed is 10.
        /// </summary>
        public double ReferencePointOfEfficiencyDry { get; private set; }

        /// <summary>
        /// Ratio of the 100 % humidity values at the H and C inlet temperatures, in percent.
        /// Calculate_H_EnthalpyWetProcess uses it to scale the extra enthalpy gain.
        /// </summary>
        public double FirstCriticalPointRelativeHumidity { get; private set; }

        /// <summary>
        /// MassFlow divided by (1 + absolute humidity / 1000). For example, 1200 at 5 g/kg gives
        /// 1200 / 1.005 ≈ 1194.0. Moisture recoveries multiply humidity changes by this value.
        /// </summary>
        public HC InputMassflowOfDryAir { get; set; }

        /// <summary>
        /// Set once in CalculateRecuperator, before any call to CalculateDryProcessParameters,
        /// which branches on it.
        /// </summary>
        public bool IsCondensation { get; private set; }

        /// <summary>
        /// Enters the efficiency formula: each unit above 10 lowers the H efficiency by 15 points.
        /// </summary>
        public double RotationSpeed { get; private set; }

        #endregion
        #region output fields

        /*
        Output values
        */
        public HC Condensation { get; private set; } = new HC();

        public HC RecoveryOfMoisture { get; set; } = new HC();

        /// <summary>
        /// These start as fresh instances so the wet path can set .H and .C one at a time. The dry
        /// path replaces them with new instances instead.
        /// </summary>
        public HC OutputTemperature { get; set; } = new HC(); //C

        public HC OutputAbsoluteHumidity { get; set; } = new HC(); //g/kg

        public HC OutputRelativeHumidity { get; set; } = new HC(); //%

        public HC OutputEnthalpy { get; set; } = new HC(); //kJ/kg Dry

        /// <summary>
        /// Set on both paths by CalculateDryProcessParameters. The C value is always the negated H
        /// value.
        /// </summary>
        public HC HeatRecoveryDry { get; set; } = new HC();

        #endregion

        #region constructor

        /// <summary>
        /// All work happens here, so construction either yields complete results or throws from a
        /// validation check. The season must be exactly "winter" or "summer", the only values that
        /// fill StandardAirflow, InputTemperature and InputRelativeHumidity before
        /// CalculateRecuperator reads them.
        /// </summary>
        public Calculations(Input input, heat_exchangers_rotary tech, string season)
        {
            _tech = tech;
            Season = season;
            Season seasonConditions;
            if (season == "winter")
            {
                // In winter, the supply values come first in each pair and the extract values
                // second.
                seasonConditions = input.Seasons.Winter;
                StandardAirflow = new HC(seasonConditions.Supply.StandardAirflow, seasonConditions.Extract.StandardAirflow);
                InputTemperature = new HC(seasonConditions.Supply.Temperature, seasonConditions.Extract.Temperature);
                InputRelativeHumidity = new HC(seasonConditions.Supply.RelativeHumidity, seasonConditions.Extract.RelativeHumidity);
            }
            else if (season == "summer")
            {
                // Summer reverses the order, so extract values come first and supply values
                // second. ResultsNrvuBvu reverses it back when building its keys.
                seasonConditions = input.Seasons.Summer;
                StandardAirflow = new HC(seasonConditions.Extract.StandardAirflow, seasonConditions.Supply.StandardAirflow);
                InputTemperature = new HC(seasonConditions.Extract.Temperature, seasonConditions.Supply.Temperature);
                InputRelativeHumidity = new HC(seasonConditions.Extract.RelativeHumidity, seasonConditions.Supply.RelativeHumidity);
            }
            RotorDiameter = tech.rotor_diameter;

            RotationSpeed = tech.rotation_speed;
            ReferencePointOfEfficiencyDry = tech.reference_point_of_efficiency_dry;

            AirPressurePoint1 = tech.reference_point_1_of_air_pressure;

            AirVelocityPoint1 = tech.reference_point_1_of_air_velocity;

            AirPressurePoint2 = tech.reference_point_2_of_air_pressure;

            AirVelocityPoint2 = tech.reference_point_2_of_air_velocity;

            // The order matters: CalculateRecuperator fills the efficiencies that FinalValidation
            // checks.
            CalculateRecuperator();
            FinalValidation();
        }

        #endregion


        /// <summary>
        /// validation of output data
        /// </summary>
        /// <exception cref="Exception"></exception>
        private void FinalValidation()
        {
            // The wet efficiencies are checked as well, since on the wet path they are computed
            // separately from the outlet temperatures.
            if (
                TemperatureEfficiencyDry.H < 0 || TemperatureEfficiencyDry.H > 100 ||
                TemperatureEfficiencyWet.H < 0 || TemperatureEfficiencyWet.H > 100 ||
                TemperatureEfficiencyDry.C < 0 || TemperatureEfficiencyDry.C > 100 ||
                TemperatureEfficiencyWet.C < 0 || TemperatureEfficiencyWet.C > 100
                )
            {
                throw new Exception("heat_exchangers_rotary_results_validation");
            }
        }

        /// <summary>
        /// main calculations of recuperator
        /// </summary>
        /// <exception cref="Exception"></exception>
        private void CalculateRecuperator()
        {
            // Must run first: it sets InputAbsoluteHumidity, MassFlow, InputEnthalpy and the dry
            // efficiencies that every later step reads.
            CalculateEfficiencyDry();
            InputMassflowOfDryAir = new HC(MassFlow.H / (InputAbsoluteHumidity.H / 1000d + 1d),
                    MassFlow.C / (InputAbsoluteHumidity.C / 1000d + 1d));
            // Assigned before either path, because CalculateDryProcessParameters branches on it.
            IsCondensation = IsProcessWithCondensation();
            if (IsCondensation)
            {
                // Called without assigning results. Here it only serves to set HeatRecoveryDry,
                // and its returned enthalpy is discarded.
                CalculateDryProcessParameters(false);
                // The wet steps must run in this order: H outlet enthalpy, then the H outlet
                // point, then the C side, and finally the derived values. The C side reads
                // OutputAbsoluteHumidity.H and OutputEnthalpy.H and may adjust the H side again.
                Calculate_H_EnthalpyWetProcess();

                WetProcess_H_ParametersOfTempAndAbsHum();

                WetProcess_C_ParametersOfTempAndAbsHum();

                CalculateAnotherParametersInWetProcess();

            }
            else
            {
                CalculateDryProcessParameters(true);
            }

            // Runs on both paths and uses only FaceAirVelocity and the reference points.
            CalculateAirPressureDrop();
        }

        /// <summary>
        /// Finds the H outlet as the intersection, in the humidity and temperature plane, of a
        /// straight process line with the OutputEnthalpy.H line. The process line runs from the H
        /// inlet to the point (IceInC, InputTemperature.C).
        /// </summary>
        private void WetProcess_H_ParametersOfTempAndAbsHum()
        {
            // How far the H inlet humidity falls short of its 100 % value. Subtracting this from
            // the C inlet humidity gives the humidity end point of the process line.
            double moistureAdsorbedByIceH = Support.Physics.CalculateAbsoluteHumidity(100, InputTemperature.H) - InputAbsoluteHumidity.H;
            double IceInC = (InputAbsoluteHumidity.C) - moistureAdsorbedByIceH;

            var equationOfProcess = new CoefficientsOfLineFunction(InputAbsoluteHumidity.H, InputTemperature.H,
                IceInC, InputTemperature.C);
            var A = equationOfProcess.A;
            var B = equationOfProcess.B;
            var enthalpyFunction = new CoefficientsOfConstEnthalpyFunction(OutputEnthalpy.H);
            var A1 = enthalpyFunction.A;
            var B1 = enthalpyFunction.B;

            // Setting A·x + B equal to A1·x + B1 gives x = (B1 − B) / (A − A1). Equal slopes would
            // divide by zero.
            OutputAbsoluteHumidity.H = (B1 - B) / (A - A1);
            OutputTemperature.H = A1 * OutputAbsoluteHumidity.H + B1;
            OutputRelativeHumidity.H = Support.Physics.CalculateRelativeHumidity(OutputAbsoluteHumidity.H, OutputTemperature.H);

            // A supersaturated result is moved back along the enthalpy line, bisecting between the
            // inlet and intersection humidities until relative humidity is between 99 and 100 %.
            // The stored value is still set to exactly 100.
            if (OutputRelativeHumidity.H > 100)
            {
                OutputRelativeHumidity.H = 100;
                var intersectionPoint = new IntersectionPoint(
                    OutputEnthalpy.H, InputAbsoluteHumidity.H, OutputAbsoluteHumidity.H);
                OutputAbsoluteHumidity.H = intersectionPoint.AbsoluteHumidityIntersectionPoint;
                OutputTemperature.H = intersectionPoint.TemperatureIntersectionPoint;
            }
        }

        /// <summary>
        /// Derives the C outlet from the H result. First an energy balance gives its enthalpy; then
        /// the same line intersection is used, with a process line from the C inlet to the 100 %
        /// humidity point at the H inlet temperature.
        /// </summary>
        private void WetProcess_C_ParametersOfTempAndAbsHum()
        {
            // Water gained by H: the humidity rise in g/kg, divided by 1000, times the dry air
            // flow. For example, a 2 g/kg rise on 1194 gives about 2.39.
            RecoveryOfMoisture.H = ((OutputAbsoluteHumidity.H - InputAbsoluteHumidity.H) / 1000) * InputMassflowOfDryAir.H;
            // The C enthalpy falls by the H enthalpy gain scaled by (MassFlow.H + moisture) /
            // (MassFlow.C − moisture). This makes the flow-weighted enthalpy change equal on both
            // sides.
            OutputEnthalpy.C = InputEnthalpy.C - (MassFlow.H + RecoveryOfMoisture.H) * (OutputEnthalpy.H - InputEnthalpy.H) / (MassFlow.C - RecoveryOfMoisture.H);


            var equationOfProcess = new CoefficientsOfLineFunction(InputAbsoluteHumidity.C, InputTemperature.C, Support.Physics.CalculateAbsoluteHumidity(100, InputTemperature.H), InputTemperature.H);
            var A = equationOfProcess.A;
            var B = equationOfProcess.B;
            var enthalpyFunction = new CoefficientsOfConstEnthalpyFunction(OutputEnthalpy.C);
            var A1 = enthalpyFunction.A;
            var B1 = enthalpyFunction.B;

            OutputAbsoluteHumidity.C = (B1 - B) / (A - A1);
            OutputTemperature.C = A1 * OutputAbsoluteHumidity.C + B1;
            OutputRelativeHumidity.C = Support.Physics.CalculateRelativeHumidity(OutputAbsoluteHumidity.C, OutputTemperature.C);
            // Negative when the C stream loses water.
            RecoveryOfMoisture.C = ((OutputAbsoluteHumidity.C - InputAbsoluteHumidity.C) / 1000) * InputMassflowOfDryAir.C;

            // As on the H side, a supersaturated result is pulled back to 99 to 100 %, here by
            // bisecting between the H and C inlet humidities, and the C moisture recovery is
            // recomputed.
            if (OutputRelativeHumidity.C > 100)
            {
                OutputRelativeHumidity.C = 100;
                var intersectionPoint = new IntersectionPoint(
                    OutputEnthalpy.C, InputAbsoluteHumidity.H, InputAbsoluteHumidity.C);
                OutputAbsoluteHumidity.C = intersectionPoint.AbsoluteHumidityIntersectionPoint;
                OutputTemperature.C = intersectionPoint.TemperatureIntersectionPoint;
                RecoveryOfMoisture.C = ((OutputAbsoluteHumidity.C - InputAbsoluteHumidity.C) / 1000) * InputMassflowOfDryAir.C;

                // When the H outlet is clearly below saturation, its humidity is corrected so that
                // it takes up what C gave off.
                if (OutputRelativeHumidity.H < 99)
                {
                    UpdateWetProcess_H_ParametersOfTempAndAbsHum();
                }
            }

        }

        /// <summary>
        /// Shifts OutputAbsoluteHumidity.H by the gap between the C loss and the H gain in g/kg,
        /// keeping OutputEnthalpy.H fixed. For example, C falling from 8 to 6 while H rises from 2
        /// to 3 leaves a gap of 1, so H ends at 4. The temperature then comes from the enthalpy
        /// line, and a supersaturated result is bisected back as elsewhere.
        /// </summary>
        private void UpdateWetProcess_H_ParametersOfTempAndAbsHum()
        {
            var moistureDifference = InputAbsoluteHumidity.C - OutputAbsoluteHumidity.C - (OutputAbsoluteHumidity.H - InputAbsoluteHumidity.H);
            OutputAbsoluteHumidity.H = OutputAbsoluteHumidity.H + moistureDifference;
            var enthalpyFunction = new CoefficientsOfConstEnthalpyFunction(OutputEnthalpy.H);
            OutputTemperature.H = enthalpyFunction.CalculateTemperature(OutputAbsoluteHumidity.H);
            OutputRelativeHumidity.H = Support.Physics.CalculateRelativeHumidity(OutputAbsoluteHumidity.H, OutputTemperature.H);
            RecoveryOfMoisture.H = ((OutputAbsoluteHumidity.H - InputAbsoluteHumidity.H) / 1000) * InputMassflowOfDryAir.H;


            if (OutputRelativeHumidity.H > 100)
            {
                OutputRelativeHumidity.H = 100;
                var intersectionPoint = new IntersectionPoint(
                    OutputEnthalpy.H, InputAbsoluteHumidity.H, OutputAbsoluteHumidity.H);
                OutputAbsoluteHumidity.H = intersectionPoint.AbsoluteHumidityIntersectionPoint;
                OutputTemperature.H = intersectionPoint.TemperatureIntersectionPoint;
                RecoveryOfMoisture.H = ((OutputAbsoluteHumidity.H - InputAbsoluteHumidity.H) / 1000) * InputMassflowOfDryAir.H;
            }
        }

        /// <summary>
        /// Efficiency here is each stream's temperature change divided by the inlet difference. For
        /// example, H going from −10 to 14 with a C inlet of 20 gives 24 / 30 × 100 = 80.
        /// </summary>
        private void CalculateAnotherParametersInWetProcess()
        {
            OutputAirflow = new HC(CalculateAirflow(StandardAirflow.H, OutputTemperature.H),
                    CalculateAirflow(StandardAirflow.C, OutputTemperature.C));
            OutputWetBulbTemperature = new HC(Support.Physics.CalculateWetBulbTemperature(OutputEnthalpy.H, OutputTemperature.H),
                Support.Physics.CalculateWetBulbTemperature(OutputEnthalpy.C, OutputTemperature.C));
            TemperatureEfficiencyWet = new HC(
                    (OutputTemperature.H - InputTemperature.H) / (InputTemperature.C - InputTemperature.H) * 100,
                    (InputTemperature.C - OutputTemperature.C) / (InputTemperature.C - InputTemperature.H) * 100
                );
            // Uses enthalpy differences rather than temperatures, and keeps the sign of each, so
            // the C value is negative when OutputEnthalpy.C falls below InputEnthalpy.C.
            HeatRecoveryWet = new HC(
                    MassFlow.H * (OutputEnthalpy.H - InputEnthalpy.H) / 3600,
                    MassFlow.C * (OutputEnthalpy.C - InputEnthalpy.C) / 3600
                );
        }

        /// <summary>
        /// Sets OutputEnthalpy.H to the inlet enthalpy plus a base gain multiplied by 1 + (about
        /// 1.3 + 0.25·(InputTemperature.H + 5)/5) · (InputRelativeHumidity.C −
        /// FirstCriticalPointRelativeHumidity) / (100 − FirstCriticalPointRelativeHumidity).
        /// </summary>
        private void Calculate_H_EnthalpyWetProcess()
        {
            // This local threshold of 1 only chooses the branch; the formulas use the
            // FirstCriticalPointRelativeHumidity property.
            var firstCriticalPointRelativeHumidity = 1d;
            double dh;
            if (InputRelativeHumidity.H < firstCriticalPointRelativeHumidity)
            {
                // Here the base gain is the dry outlet enthalpy minus the inlet enthalpy. For
                // example, at InputTemperature.H −15 the first term is 1.3 − 0.5 = 0.8; with the
                // property at 20 and InputRelativeHumidity.C at 60, the gain is 1 + 0.8·0.5 = 1.4
                // times the base.
                dh = ((CalculateDryProcessParameters(false) - InputEnthalpy.H) +
                (CalculateDryProcessParameters(false) - InputEnthalpy.H) * (1.2999999999999998 + 0.25d * (InputTemperature.H + 5) / 5) *
                (InputRelativeHumidity.C - FirstCriticalPointRelativeHumidity) / (100 - FirstCriticalPointRelativeHumidity));
            }
            else
            {
                // Otherwise the base gain is taken between enthalpies at 0 % humidity: one at the
                // inlet temperature and one at the dry outlet temperature t2.
                var t1Point = Support.Physics.CalculateEnthalpyByRH(0, InputTemperature.H);
                var t2 = InputTemperature.H + TemperatureEfficiencyDry.H * (InputTemperature.C - InputTemperature.H) / 100;
                var t2Point = Support.Physics.CalculateEnthalpyByRH(0, t2);

                dh = ((t2Point - t1Point) +
                    (t2Point - t1Point) * (1.2999999999999998 + 0.25d * (InputTemperature.H + 5) / 5) *
                    (InputRelativeHumidity.C - FirstCriticalPointRelativeHumidity) / (100 - FirstCriticalPointRelativeHumidity));

                // Then half of the inlet enthalpy's excess over its 0 % value is subtracted.
                dh -= (InputEnthalpy.H - t1Point) / 2;
            }

            OutputEnthalpy.H = dh + InputEnthalpy.H;
        }

        private void CalculateDryProcessAnotherParameters()
        {
            InputRelativeHumidity.H = Support.Physics.CalculateRelativeHumidity(InputRelativeHumidity.H, InputTemperature.H);
            OutputRelativeHumidity.H = Support.Physics.CalculateRelativeHumidity(OutputRelativeHumidity.H, OutputTemperature.H);
            InputRelativeHumidity.C = Support.Physics.CalculateRelativeHumidity(InputRelativeHumidity.C, InputTemperature.C);
            OutputRelativeHumidity.C = Support.Physics.CalculateRelativeHumidity(OutputRelativeHumidity.C, OutputTemperature.C);
        }


        private double CalculateValueFromEquationOfLine(
                double point1X, double point1Y, double point2X, double point2Y, double workPointY)
        {
            return ((point2X - point1X) * (workPointY - point1Y) / (point2Y - point1Y)) + point1X;
        }

        /// <summary>
        /// Computes outlet states with each stream's absolute humidity unchanged and returns the H
        /// outlet enthalpy. HeatRecoveryDry is written on every call; the other outputs are
        /// replaced only when assign is true, which happens only on the dry path.
        /// </summary>
        private double CalculateDryProcessParameters(bool assign)
        {
            var calculatedOutputAirflow = new HC();
            var calculatedOutputEnthalpy = new HC();
            var calculatedOutputWetBulbTemperature = new HC();
            var calculatedInputAbsoluteHumidity = new HC();
            var calculatedOutputRelativeHumidity = new HC();


            var calculatedCondensation = 0d;


            var computedEfficiencyDry = new HC(TemperatureEfficiencyDry.H, TemperatureEfficiencyDry.C);
            // Each outlet moves toward the other inlet by its efficiency share. For example, H at
            // −10, C at 20 and efficiency 80 give an H outlet of −10 + 0.8·30 = 14.
            var calculatedOutputTemperature = new HC(
                     InputTemperature.H + computedEfficiencyDry.H * (InputTemperature.C - InputTemperature.H) / 100,
                     InputTemperature.C - computedEfficiencyDry.C * (InputTemperature.C - InputTemperature.H) / 100
            );

            calculatedOutputAirflow = new HC(CalculateAirflow(StandardAirflow.H, calculatedOutputTemperature.H),
                    CalculateAirflow(StandardAirflow.C, calculatedOutputTemperature.C));

            calculatedInputAbsoluteHumidity = new HC();
            calculatedInputAbsoluteHumidity.H = InputAbsoluteHumidity.H;

            // This branch is reached only with assign false. It changes only C values, which are
            // neither returned nor stored.
            if (IsCondensation)
            {
                calculatedInputAbsoluteHumidity.C = 0;
            }
            else
            {
                calculatedInputAbsoluteHumidity.C = InputAbsoluteHumidity.C;
            }

            // The unchanged humidity divided by the 100 % humidity at the outlet temperature,
            // times 100.
            calculatedOutputRelativeHumidity = new HC(
                 calculatedInputAbsoluteHumidity.H / Support.Physics.CalculateAbsoluteHumidity(100, calculatedOutputTemperature.H) * 100,
                 calculatedInputAbsoluteHumidity.C / Support.Physics.CalculateAbsoluteHumidity(100, calculatedOutputTemperature.C) * 100
            );

            calculatedOutputEnthalpy = new HC(
                Support.Physics.CalculateEnthalpyByRH(calculatedOutputRelativeHumidity.H, calculatedOutputTemperature.H),
                Support.Physics.CalculateEnthalpyByRH(calculatedOutputRelativeHumidity.C, calculatedOutputTemperature.C)
            );

            calculatedOutputWetBulbTemperature = new HC(
                    Support.Physics.CalculateWetBulbTemperature(
                        calculatedOutputEnthalpy.H, calculatedOutputTemperature.H
                    ),
                    Support.Physics.CalculateWetBulbTemperature(
                        calculatedOutputEnthalpy.C, calculatedOutputTemperature.C
                    )
             );

            // Mass flow times enthalpy change, divided by 3600. The C side gets the same magnitude
            // with the opposite sign.
            HeatRecoveryDry.H = MassFlow.H * (calculatedOutputEnthalpy.H
                                                        - InputEnthalpy.H) / 3600;

            HeatRecoveryDry.C = HeatRecoveryDry.H * -1;


            //assigning results to public fields
            if (assign)
            {
                // Because assign is true only on the dry path, condensation and moisture recovery
                // are stored as 0, and the wet results copy the dry ones.
                this.Condensation.C = calculatedCondensation;
                this.OutputAbsoluteHumidity = new HC(calculatedInputAbsoluteHumidity.H, calculatedInputAbsoluteHumidity.C);

                this.OutputRelativeHumidity = new HC(calculatedOutputRelativeHumidity.H, calculatedOutputRelativeHumidity.C);

                this.RecoveryOfMoisture = new HC(0, calculatedCondensation);
                this.TemperatureEfficiencyWet = new HC(computedEfficiencyDry.H, computedEfficiencyDry.C);
                this.OutputTemperature = new HC(calculatedOutputTemperature.H, calculatedOutputTemperature.C);
                this.OutputAirflow = new HC(calculatedOutputAirflow.H, calculatedOutputAirflow.C);
                this.OutputWetBulbTemperature = new HC(calculatedOutputWetBulbTemperature.H, calculatedOutputWetBulbTemperature.C);
                this.HeatRecoveryWet = new HC(HeatRecoveryDry.H, HeatRecoveryDry.C);
                this.OutputEnthalpy = new HC(calculatedOutputEnthalpy.H, calculatedOutputEnthalpy.C);
            }
            return calculatedOutputEnthalpy.H;
        }

        /// <summary>
        /// Calculation of air pressure drop
        /// </summary>
        private void CalculateAirPressureDrop()
        {
            // Fits Δp = b·v² + a·v through both reference points; the curve has no constant term,
            // so zero velocity gives zero drop. For example, 50 at 2 and 150 at 4 give a = 12.5
            // and b = 6.25, so a velocity of 3 gives 93.75.
            double a = (AirPressurePoint2 * AirVelocityPoint1 * AirVelocityPoint1
                - AirPressurePoint1 * AirVelocityPoint2 * AirVelocityPoint2)
                /
                (AirVelocityPoint1 * AirVelocityPoint1 * AirVelocityPoint2 -
                AirVelocityPoint1 * AirVelocityPoint2 * AirVelocityPoint2);
            double b = (AirPressurePoint1 - a * AirVelocityPoint1) / AirVelocityPoint1 / AirVelocityPoint1;
            AirPressureDrop = new HC((b * FaceAirVelocity.H * FaceAirVelocity.H + a * FaceAirVelocity.H),
                    (b * FaceAirVelocity.C * FaceAirVelocity.C + a * FaceAirVelocity.C));
        }

        /// <summary>
        /// calculation of efficiency and other parameters
        /// </summary>
        /// <exception cref="Exception"></exception>
        private void CalculateEfficiencyDry()
        {
            // Inlet values for both streams, read by every later step.
            InputAirflow = new HC(CalculateAirflow(StandardAirflow.H, InputTemperature.H),
                    CalculateAirflow(StandardAirflow.C, InputTemperature.C));
            InputAbsoluteHumidity = new HC(
                   Support.Physics.CalculateAbsoluteHumidity(InputRelativeHumidity.H, InputTemperature.H),
                   Support.Physics.CalculateAbsoluteHumidity(InputRelativeHumidity.C, InputTemperature.C)
            );

            InputEnthalpy = new HC(
                    Support.Physics.CalculateEnthalpyByRH(InputRelativeHumidity.H, InputTemperature.H),
                    Support.Physics.CalculateEnthalpyByRH(InputRelativeHumidity.C, InputTemperature.C)
            );


            InputWetBulbTemperature = new HC(
                    Support.Physics.CalculateWetBulbTemperature(InputEnthalpy.H, InputTemperature.H),
                    Support.Physics.CalculateWetBulbTemperature(InputEnthalpy.C, InputTemperature.C)
            );
            MassFlow = new HC(StandardAirflow.H * StandardAirDensity, StandardAirflow.C * StandardAirDensity);
            // Divides the airflow by half the circular rotor area and rescales by 1e6 / 3600. For
            // example, airflow 3000 and diameter 1000 give 3000 / 392699 × 1e6 / 3600 ≈ 2.12.
            FaceAirVelocity = new HC((InputAirflow.H / (Math.Pow(RotorDiameter, 2) * Math.PI / 4 / 2) * (1e+6) / 3600),
                    InputAirflow.C / (Math.Pow(RotorDiameter, 2) * Math.PI / 4 / 2) * (1e+6) / 3600);

            // A velocity outside 0.5 to 5 on either side aborts the whole calculation with an
            // exception whose message is a key string.
            if (FaceAirVelocity.H > 5 || FaceAirVelocity.C > 5)
            {
                throw new Exception("heat_exchanger_face_air_velocity_too_high");
            }
            if (FaceAirVelocity.H < 0.5 || FaceAirVelocity.C < 0.5)
            {
                throw new Exception("heat_exchanger_face_air_velocity_too_low");
            }

            TemperatureEfficiencyDry = new HC();
            // Linear correction of the reference value. For example, reference 80 with velocities
            // 1.55 and 1.7 and speed 10, but a mass ratio of 0.9, gives 80 + 2.336 = 82.336.
            TemperatureEfficiencyDry.H = ReferencePointOfEfficiencyDry - 7.59 * (FaceAirVelocity.H - 1.55) + 3.16 * (FaceAirVelocity.C - 1.7)
                            - 23.36 * (MassFlow.H / MassFlow.C - 1) - 15 * (RotationSpeed - 10);
            // Scaling by the mass ratio, here 82.336 × 0.9 ≈ 74.10, makes mass flow times
            // temperature change equal for both streams.
            TemperatureEfficiencyDry.C = TemperatureEfficiencyDry.H * MassFlow.H / MassFlow.C;
        }

        /// <summary>
        /// checking for moisture condensation
        /// </summary>
        /// <returns></returns>
        private bool IsProcessWithCondensation()
        {
            var result = false;

            var saturatedAbsoluteHumidityH = Support.Physics.CalculateAbsoluteHumidity(100, InputTemperature.H);
            // For example, 100 % humidity values of 2 and 15 give about 13.3. It is stored in both
            // seasons.
            this.FirstCriticalPointRelativeHumidity = Support.Physics.CalculateAbsoluteHumidity(100, InputTemperature.H) /
                Support.Physics.CalculateAbsoluteHumidity(100, InputTemperature.C) * 100;

            // Condensation is assumed in winter when the C inlet holds more water than the H stream
            // could hold saturated at its inlet temperature.
            if (Season == "winter" && InputAbsoluteHumidity.C > saturatedAbsoluteHumidityH)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Returns 1.2·(273 + t)/353 times the standard airflow. For example, 1000 at −20 °C gives
        /// about 860, and at 20 °C about 996.
        /// </summary>
        private double CalculateAirflow(double standardAirFlow, double temperature)
        {
            var airTempCoeff = 353 / (273 + temperature);
            return StandardAirDensity / (airTempCoeff) * standardAirFlow;
        }




        /// <summary>
        /// Reverses the constructor's seasonal ordering, so os_ and ds_ keys always get supply
        /// values and oe_ and de_ keys extract values. Heat recovery goes only to ds_ keys.
        /// Condensation.C goes to the key of the stream placed second, and the other key gets 0.
        /// </summary>
        public Dictionary<string, object> ResultsNrvuBvu()
        {
            var fieldsToShow = new Dictionary<string, object>();

            if (Season == "winter")
            {
                fieldsToShow["os_temperature_after_heat_exchange"] = OutputTemperature.H;
                fieldsToShow["os_absolute_humidity"] = OutputAbsoluteHumidity.H;
                fieldsToShow["os_relative_humidity_after_heat_exchange"] = OutputRelativeHumidity.H;
                fieldsToShow["oe_temperature_after_heat_exchange"] = OutputTemperature.C;
                fieldsToShow["oe_absolute_humidity"] = OutputAbsoluteHumidity.C;
                fieldsToShow["oe_relative_humidity_after_heat_exchange"] = OutputRelativeHumidity.C;

                fieldsToShow["ds_exchange_efficiency_dry"] = TemperatureEfficiencyDry.H;
                fieldsToShow["ds_exchange_efficiency_wet"] = TemperatureEfficiencyWet.H;
                fieldsToShow["ds_heat_recovery_wet"] = HeatRecoveryWet.H;
                fieldsToShow["ds_heat_recovery_dry"] = HeatRecoveryDry.H;
                fieldsToShow["ds_pressure_drop"] = AirPressureDrop.H;
                fieldsToShow["ds_condansation"] = 0;

                fieldsToShow["de_exchange_efficiency_dry"] = TemperatureEfficiencyDry.C;
                fieldsToShow["de_exchange_efficiency_wet"] = TemperatureEfficiencyWet.C;
                fieldsToShow["de_pressure_drop"] = AirPressureDrop.C;
                fieldsToShow["de_condansation"] = Condensation.C;
            }
            else
            {
                fieldsToShow["os_temperature_after_heat_exchange"] = OutputTemperature.C;
                fieldsToShow["os_absolute_humidity"] = OutputAbsoluteHumidity.C;
                fieldsToShow["os_relative_humidity_after_heat_exchange"] = OutputRelativeHumidity.C;
                fieldsToShow["oe_temperature_after_heat_exchange"] = OutputTemperature.H;
                fieldsToShow["oe_absolute_humidity"] = OutputAbsoluteHumidity.H;
                fieldsToShow["oe_relative_humidity_after_heat_exchange"] = OutputRelativeHumidity.H;

                fieldsToShow["ds_exchange_efficiency_dry"] = TemperatureEfficiencyDry.C;
                fieldsToShow["ds_exchange_efficiency_wet"] = TemperatureEfficiencyWet.C;
                fieldsToShow["ds_heat_recovery_wet"] = HeatRecoveryWet.C;
                fieldsToShow["ds_heat_recovery_dry"] = HeatRecoveryDry.C;
                fieldsToShow["ds_pressure_drop"] = AirPressureDrop.C;
                fieldsToShow["ds_condansation"] = Condensation.C;

                fieldsToShow["de_exchange_efficiency_dry"] = TemperatureEfficiencyDry.H;
                fieldsToShow["de_exchange_efficiency_wet"] = TemperatureEfficiencyWet.H;
                fieldsToShow["de_pressure_drop"] = AirPressureDrop.H;
                fieldsToShow["de_condansation"] = 0;
            }

            return fieldsToShow;
        }
    }

    /*calculation of constEnthalpyFunction coefficients
     */
    class CoefficientsOfConstEnthalpyFunction
    {
        public double A { get; }

        public double B { get; }

        /// <summary>
        /// A and B depend only on the enthalpy and give temperature = A·x + B over humidity x. For
        /// example, an enthalpy of 25.01 gives A ≈ −2.4315 and B ≈ 24.315, so x = 10 yields 0.
        /// </summary>
        public CoefficientsOfConstEnthalpyFunction(double enthalpy)
        {
            double CCalcBase = 1.0286;
            this.A = -(2.501 * CCalcBase - 0.00186 * (enthalpy - 25.01)) / (CCalcBase * CCalcBase);
            this.B = ((enthalpy - 25.01) / CCalcBase - 10 * A);
        }

        public double CalculateTemperature(double absoluteHumidity)
        {
            return this.A * absoluteHumidity + this.B;
        }
    }

    /// <summary>
    /// Slope A and intercept B of the line through (X1, Y1) and (X2, Y2); callers pass humidity as
    /// X and temperature as Y. Equal X values make A infinite or NaN rather than throwing.
    /// </summary>
    public class CoefficientsOfLineFunction
    {
        public double A { get; }

        public double B { get; }

        public CoefficientsOfLineFunction(double X1, double Y1, double X2, double Y2)
        {
            this.A = (Y2 - Y1) / (X2 - X1);
            this.B = Y1 - A * X1;
        }
    }

    /// <summary>
    /// Bisects over humidity along one enthalpy line for a point whose relative humidity is from 99
    /// to 100 %. All work runs in the constructor, which throws if the bounds do not bracket 100 %
    /// or the search exceeds 1000 rounds.
    /// </summary>
    public class IntersectionPoint
    {
        //global constants
        public const double AirPressure = 101325; //Pa
        /// <summary>
        /// Lower edge of the accepted band; the upper edge is the literal 100 in the loop.
        /// </summary>
        public const double _MinBorderOfRelativeHumidity = 99; //%

        public double AbsoluteHumidityIntersectionPoint { get; private set; }

        public double TemperatureIntersectionPoint { get; private set; }

        //private variables
        private double leftBorder;

        private double rightBorder;

        private double enthalpy;
        private double A;
        private double B;
        CoefficientsOfConstEnthalpyFunction enthalpyFunction;

        public IntersectionPoint(
                double enthalpy, double absoluteHumidityLeftBorder, double absoluteHumidityRightBorder)
        {
            this.enthalpy = enthalpy;
            this.leftBorder = absoluteHumidityLeftBorder;
            this.rightBorder = absoluteHumidityRightBorder;
            this.enthalpyFunction = new CoefficientsOfConstEnthalpyFunction(this.enthalpy);
            this.A = this.enthalpyFunction.A;
            this.B = this.enthalpyFunction.B;
            IsIntervalTrue();
            CalculateIntersectionPoint();
        }

        /// <summary>
        /// Requires relative humidity of at most 100 at the left bound and at least 100 at the
        /// right, so callers must pass the unsaturated end as the left bound.
        /// </summary>
        private void IsIntervalTrue()
        {
            var leftPoint = Support.Physics.CalculateRelativeHumidity(leftBorder, enthalpyFunction.CalculateTemperature(leftBorder));
            var rightPoint = Support.Physics.CalculateRelativeHumidity(rightBorder, enthalpyFunction.CalculateTemperature(rightBorder));
            if (leftPoint > 100 || rightPoint < 100)
            {
                throw new Exception($"Boundary conditions of absolute humidity are false");
            }
        }


        private void CalculateIntersectionPoint()
        {
            double relativeHumidity;

            int counter = 0;

            // Each round halves the interval: below 99 % the left bound moves up to the midpoint,
            // and above 100 % the right bound moves down. A value from 99 to 100 ends the loop
            // with that midpoint kept.
            AbsoluteHumidityIntersectionPoint = (leftBorder + rightBorder) / 2;
            TemperatureIntersectionPoint = enthalpyFunction.CalculateTemperature(AbsoluteHumidityIntersectionPoint);
            relativeHumidity = Support.Physics.CalculateRelativeHumidity(
                AbsoluteHumidityIntersectionPoint, TemperatureIntersectionPoint);
            do
            {
                AbsoluteHumidityIntersectionPoint = (leftBorder + rightBorder) / 2;
                TemperatureIntersectionPoint = enthalpyFunction.CalculateTemperature(AbsoluteHumidityIntersectionPoint);
                relativeHumidity = Support.Physics.CalculateRelativeHumidity(
                    AbsoluteHumidityIntersectionPoint, TemperatureIntersectionPoint);

                if (relativeHumidity < _MinBorderOfRelativeHumidity)
                {
                    leftBorder = AbsoluteHumidityIntersectionPoint;
                }
                else if (relativeHumidity > 100)
                {
                    rightBorder = AbsoluteHumidityIntersectionPoint;
                }

                counter++;
                // Stops a search that never reaches the band, throwing a key-string exception
                // after 1000 rounds.
                if (counter > 1000) throw new Exception("heat_exchanger_intersection_loop");

            } while (relativeHumidity < _MinBorderOfRelativeHumidity || relativeHumidity > 100);
        }
    }
}
