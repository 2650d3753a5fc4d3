/*
 * Runs each of the six heat exchanger calculations in HeatExchangersControllers, picked through
 * one lookup keyed by sample SKU, after a static constructor rebuilds the SQLite database from the
 * schema and sample row scripts. Valid and Humid build two-season inputs for the facts that should
 * succeed, and AssertFollowsFromInput checks the bounds each season result must keep. The theories
 * send unknown SKUs, or single-season inputs that each break one rule, and compare the thrown
 * message with an expected key. The last fact inserts a changed copy of the ROTE-1200 sample row,
 * so that row must be in the sample scripts.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using AlreTra.Controllers;
using AlreTra.Models.DB;
using AlreTra.Models.HeatExchangers;
using Xunit;

namespace AlreTra.Tests
{
    /// <summary>
    /// Runs the six calculations as a caller does, against a fresh database made from the shipped
    /// schema and sample rows.
    /// </summary>
    public class HeatExchangersControllersTests
    {
        /// <summary>
        /// Runs once, before the first test uses this type, so every test shares one freshly built
        /// database. Deleting the file first keeps rows from an earlier run from stacking up, and
        /// File.Delete does not throw when the file is absent, so a first run works too.
        /// </summary>
        static HeatExchangersControllersTests()
        {
            string database = Path.Combine(AppContext.BaseDirectory, "alretra.db");
            File.Delete(database);
            using SQLiteConnection connection = new SQLiteConnection("data source=" + database);
            connection.Open();
            using SQLiteCommand command = connection.CreateCommand();
            // The two scripts are joined into one command text with the schema first, so the
            // tables exist before the sample rows are inserted, and a single ExecuteNonQuery runs
            // every statement in the text.
            command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql"))
                + File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sample_rows.sql"));
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// The keys double as tech SKUs in InputOutsideTheRules_Throws, so every key must be a
        /// catalogue row; otherwise that theory would get a not-found message instead of the rule
        /// it checks.
        /// </summary>
        static readonly Dictionary<string, Func<Input, object>> Jobs = new Dictionary<string, Func<Input, object>>
        {
            ["CF-600"] = HeatExchangersControllers.CalculateCounterflowNonEnthalpy,
            ["CFE-600"] = HeatExchangersControllers.CalculateCounterflowEnthalpy,
            ["CR-600"] = HeatExchangersControllers.CalculateCrossflowNonEnthalpy,
            ["CRE-600"] = HeatExchangersControllers.CalculateCrossflowEnthalpy,
            ["ROT-1200"] = HeatExchangersControllers.CalculateRotary,
            ["ROTE-1200"] = HeatExchangersControllers.CalculateRotaryEnthalpy,
        };

        /// <summary>Winter: supply -10 °C/90 %, extract 22 °C/40 %. Summer: supply 32 °C/40 %, extract 26 °C/50 %.</summary>
        static Input Valid(string techSku) => new Input(techSku, 1000, new Seasons(
            winter: new Season(extract: new Direction(3000, 22, 40), supply: new Direction(3000, -10, 90)),
            summer: new Season(extract: new Direction(3000, 26, 50), supply: new Direction(3000, 32, 40))));

        /// <summary>Near-saturated winter extract and humid summer supply.</summary>
        static Input Humid(string techSku) => new Input(techSku, 1000, new Seasons(
            winter: new Season(extract: new Direction(3000, 22, 70), supply: new Direction(3000, -10, 90)),
            summer: new Season(extract: new Direction(3000, 22, 40), supply: new Direction(3000, 27, 75))));

        /// <summary>
        /// H is the colder inlet: both outlets lie between the inlets, the efficiency is in range
        /// and the H stream gains the recovered heat.
        /// </summary>
        static void AssertFollowsFromInput(double inH, double inC, double outH, double outC, double heatRecovery, params double[] efficiencies)
        {
            // InRange takes the low bound first, so these two checks hold only when inH is the
            // colder inlet, as the summary requires; with Valid that is -10 °C in winter and 26 °C
            // in summer.
            Assert.InRange(outH, inH, inC);
            Assert.InRange(outC, inH, inC);
            // Every efficiency is a percentage and must lie between 1 and 100 inclusive; params
            // lets the enthalpy tests add a humidity efficiency while the others pass one value.
            Assert.All(efficiencies, efficiency => Assert.InRange(efficiency, 1, 100));
            // Zero recovery fails as well as negative recovery.
            Assert.True(heatRecovery > 0);
        }

        /// <summary>
        /// Wet figures are checked here because the 22 °C, 40 % air meets a -10 °C stream in
        /// winter, and the test requires positive condensation on the warmer C side.
        /// </summary>
        [Fact]
        public void CounterflowNonEnthalpy_OutletsBetweenInletsAndExtractCondensesInWinter()
        {
            var results = HeatExchangersControllers.CalculateCounterflowNonEnthalpy(Valid("CF-600")).Results;
            foreach (var s in new[] { results.Winter, results.Summer })
                AssertFollowsFromInput(s.InputTemperature.H, s.InputTemperature.C, s.OutputTemperature.H, s.OutputTemperature.C, s.HeatRecoveryWet.H, s.TemperatureEfficiencyWet.H);
            Assert.True(results.Winter.Condensation.C > 0);
        }

        [Fact]
        public void CounterflowEnthalpy_OutletsBetweenInlets()
        {
            var results = HeatExchangersControllers.CalculateCounterflowEnthalpy(Valid("CFE-600")).Results;
            foreach (var s in new[] { results.Winter, results.Summer })
                AssertFollowsFromInput(s.InputTemperature.H, s.InputTemperature.C, s.OutputTemperature.H, s.OutputTemperature.C, s.HeatRecovery.H, s.TemperatureEfficiency.H, s.HumidityEfficiency.H);
        }

        /// <summary>
        /// Crossflow non-enthalpy is checked with its dry figures, while counterflow and rotary
        /// non-enthalpy use the wet ones.
        /// </summary>
        [Fact]
        public void CrossflowNonEnthalpy_OutletsBetweenInlets()
        {
            var results = HeatExchangersControllers.CalculateCrossflowNonEnthalpy(Valid("CR-600")).Results;
            foreach (var s in new[] { results.Winter, results.Summer })
                AssertFollowsFromInput(s.InputTemperature.H, s.InputTemperature.C, s.OutputTemperature.H, s.OutputTemperature.C, s.HeatRecoveryDry.H, s.TemperatureEfficiencyDry.H);
        }

        [Fact]
        public void CrossflowEnthalpy_OutletsBetweenInlets()
        {
            var results = HeatExchangersControllers.CalculateCrossflowEnthalpy(Valid("CRE-600")).Results;
            foreach (var s in new[] { results.Winter, results.Summer })
                AssertFollowsFromInput(s.InputTemperature.H, s.InputTemperature.C, s.OutputTemperature.H, s.OutputTemperature.C, s.HeatRecovery.H, s.TemperatureEfficiency.H, s.HumidityEfficiency.H);
        }

        /// <summary>The humid case stops neither season, and dry air is counted per stream.</summary>
        [Fact]
        public void Rotary_OutletsBetweenInletsForValidAndHumidAir()
        {
            // Each result set comes from a separate call, and both the Valid and Humid inputs must
            // finish both seasons without throwing.
            foreach (var results in new[] { HeatExchangersControllers.CalculateRotary(Valid("ROT-1200")).Results, HeatExchangersControllers.CalculateRotary(Humid("ROT-1200")).Results })
                foreach (var s in new[] { results.Winter, results.Summer })
                {
                    AssertFollowsFromInput(s.InputTemperature.H, s.InputTemperature.C, s.OutputTemperature.H, s.OutputTemperature.C, s.HeatRecoveryWet.H, s.TemperatureEfficiencyWet.H);
                    // Dry air flow is total mass flow divided by one plus the absolute humidity in
                    // thousandths; for example 1.2 with humidity 8 gives 1.2 / 1.008 ≈ 1.190476.
                    // Both sides are rounded to nine decimal places before comparing.
                    Assert.Equal(s.MassFlow.H / (1 + s.InputAbsoluteHumidity.H / 1000), s.InputMassflowOfDryAir.H, 9);
                }
        }

        [Fact]
        public void RotaryEnthalpy_OutletsBetweenInletsForValidAndHumidAir()
        {
            foreach (var results in new[] { HeatExchangersControllers.CalculateRotaryEnthalpy(Valid("ROTE-1200")).Results, HeatExchangersControllers.CalculateRotaryEnthalpy(Humid("ROTE-1200")).Results })
                foreach (var s in new[] { results.Winter, results.Summer })
                    AssertFollowsFromInput(s.InputTemperature.H, s.InputTemperature.C, s.OutputTemperature.H, s.OutputTemperature.C, s.HeatRecovery.H, s.TemperatureEfficiency.H, s.HumidityEfficiency.H);
        }

        /// <summary>
        /// Assert.Throws matches the exact type, so each calculation must throw a plain Exception,
        /// not a subclass, whose message names its own exchanger type.
        /// </summary>
        [Theory]
        [InlineData("CF-600", "tech_sku_not_found_heat_exchanger_counterflow")]
        [InlineData("CFE-600", "tech_sku_not_found_heat_exchanger_counterflow_enthalpy")]
        [InlineData("CR-600", "tech_sku_not_found_heat_exchanger_crossflow")]
        [InlineData("CRE-600", "tech_sku_not_found_heat_exchanger_crossflow_enthalpy")]
        [InlineData("ROT-1200", "tech_sku_not_found_heat_exchanger_rotary")]
        [InlineData("ROTE-1200", "tech_sku_not_found_heat_exchanger_rotary_enthalpy")]
        public void UnknownTechSku_Throws(string job, string message)
        {
            Assert.Equal(message, Assert.Throws<Exception>(() => Jobs[job](Valid("NO-SUCH-SKU"))).Message);
        }

        /// <summary>One season only: supply at 90 % RH, extract at 22 °C.</summary>
        [Theory]
        [InlineData("CF-600", true, 3000, -10, 1500, 40, "heat_exchanger_supply_extract_ratio")]
        [InlineData("CR-600", true, 3000, 25, 3000, 40, "heat_exchanger_input_temperature_heating")]
        [InlineData("CR-600", false, 3000, 20, 3000, 40, "heat_exchanger_input_temperature_cooling")]
        [InlineData("CF-600", true, 20000, -10, 20000, 40, "heat_exchanger_air_velocity_high")]
        [InlineData("CF-600", true, 500, -10, 500, 40, "heat_exchanger_air_velocity_low")]
        [InlineData("ROT-1200", true, 20000, -10, 20000, 40, "heat_exchanger_face_air_velocity_too_high")]
        [InlineData("ROTE-1200", true, 500, -10, 500, 40, "heat_exchanger_air_velocity_low")]
        [InlineData("CFE-600", true, 3000, -10, 3000, 0.5, "heat_exchanger_relative_humidity_low")]
        public void InputOutsideTheRules_Throws(string job, bool winter, double supplyAirflow, double supplyTemperature, double extractAirflow, double extractRelativeHumidity, string message)
        {
            // Only supply airflow, supply temperature, extract airflow and extract humidity vary
            // per row, so each row breaks one rule. For example the first row puts 3000 supply
            // against 1500 extract, a 2:1 ratio, and the second sends a 25 °C supply above the 22
            // °C extract in heating.
            var season = new Season(extract: new Direction(extractAirflow, 22, extractRelativeHumidity), supply: new Direction(supplyAirflow, supplyTemperature, 90));
            // Only the season under test is passed to Seasons, so the rule must fire on that
            // season alone.
            var input = new Input(job, 1000, winter ? new Seasons(winter: season) : new Seasons(summer: season));
            Assert.Equal(message, Assert.Throws<Exception>(() => Jobs[job](input)).Message);
        }

        /// <summary>
        /// The temporary table copies the ROTE-1200 sample row, clears its id instead of copying
        /// it, renames it ROTE-BAD and sets reference_point_1_of_air_velocity to 6 before inserting
        /// it back.
        /// </summary>
        [Fact]
        public void RotaryEnthalpy_InvalidCatalogueRow_Throws()
        {
            // A copy of the sample row with a reference velocity above 5 m/s.
            using (var db = new DatabaseConnection())
                db.Database.ExecuteSqlCommand("CREATE TEMP TABLE bad AS SELECT * FROM heat_exchangers_rotary_enthalpy WHERE tech_sku = @p0;"
                    + " UPDATE bad SET id = NULL, tech_sku = @p1, reference_point_1_of_air_velocity = @p2;"
                    + " INSERT INTO heat_exchangers_rotary_enthalpy SELECT * FROM bad;", "ROTE-1200", "ROTE-BAD", 6);
            // A Valid input is used, so only the changed catalogue row can cause the exception,
            // and its message differs from the not-found keys.
            var exception = Assert.Throws<Exception>(() => HeatExchangersControllers.CalculateRotaryEnthalpy(Valid("ROTE-BAD")));
            Assert.Equal("heat_exchangers_rotary_enthalpy_database_exception", exception.Message);
        }
    }
}
