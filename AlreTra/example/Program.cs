// The caller's part for AlreTra: fills a fresh catalogue database from the shipped schema and
// sample rows, runs the six calculations for a winter and a summer case, then one rejected input.
using System;
using System.Configuration;
using System.Data.Entity.Core.EntityClient;
using System.Data.SQLite;
using System.IO;
using AlreTra.Controllers;
using AlreTra.Models.HeatExchangers;

// All paths are resolved against the application's base folder, where the database file and the
// two SQL scripts are expected to sit. The old database is deleted first so every run starts from
// an empty catalogue and the sample rows are never inserted twice; File.Delete does nothing when
// the file is not there.
string folder = AppContext.BaseDirectory;
File.Delete(Path.Combine(folder, "alretra.db"));
// The configured entry is an Entity Framework connection string. The builder below takes out its
// provider part, so a plain SQLite connection can run the scripts directly. A missing
// "DatabaseConnection" entry makes the indexer return null, and this line then throws.
string connectionString = ConfigurationManager.ConnectionStrings["DatabaseConnection"].ConnectionString;
using (var connection = new SQLiteConnection(new EntityConnectionStringBuilder(connectionString).ProviderConnectionString))
{
    connection.Open();
    var command = connection.CreateCommand();
    // Both scripts are joined into one command text and run by a single ExecuteNonQuery call. The
    // schema comes first so that the tables exist before the sample rows are inserted. The using
    // block closes the connection before any calculation runs.
    command.CommandText = File.ReadAllText(Path.Combine(folder, "schema.sql")) + File.ReadAllText(Path.Combine(folder, "sample_rows.sql"));
    command.ExecuteNonQuery();
}

// Winter: supply -10 °C/90 %, extract 22 °C/40 %. Summer: supply 32 °C/40 %, extract 26 °C/50 %.
Input Make(string techSku, double winterSupplyTemperature = -10) => new Input(techSku, 1000, new Seasons(
    winter: new Season(extract: new Direction(3000, 22, 40), supply: new Direction(3000, winterSupplyTemperature, 90)),
    summer: new Season(extract: new Direction(3000, 26, 50), supply: new Direction(3000, 32, 40))));

// H is the stream with the colder inlet: the supply in winter, the extract in summer.
void Show(string job, string season, double supplyOut, double extractOut, double efficiency, double heatRecovery) =>
    Console.WriteLine($"{job,-22} {season}  supply out {supplyOut,6:F2} °C  extract out {extractOut,6:F2} °C  efficiency {efficiency,5:F1} %  heat recovery {heatRecovery,5:F2} kW");

// Each calculation takes an Input built by Make for one catalogue SKU and returns Results with a
// Winter and a Summer case. All six calls use the same airflows and air states, so only the SKU
// differs between them.
var counterflow = HeatExchangersControllers.CalculateCounterflowNonEnthalpy(Make("CF-600")).Results;
// In winter the supply inlet (-10 °C) is colder than the extract inlet (22 °C), so the supply is
// stream H. Supply out therefore reads OutputTemperature.H, extract out reads .C, and efficiency
// and heat recovery are taken from H.
Show("Counterflow", "winter", counterflow.Winter.OutputTemperature.H, counterflow.Winter.OutputTemperature.C, counterflow.Winter.TemperatureEfficiencyDry.H, counterflow.Winter.HeatRecoveryWet.H);
// In summer the extract inlet (26 °C) is colder than the 32 °C supply, so the roles swap: supply
// out is OutputTemperature.C and extract out is .H.
Show("Counterflow", "summer", counterflow.Summer.OutputTemperature.C, counterflow.Summer.OutputTemperature.H, counterflow.Summer.TemperatureEfficiencyDry.H, counterflow.Summer.HeatRecoveryWet.H);
// The enthalpy results expose TemperatureEfficiency and HeatRecovery without the Dry/Wet split of
// the plain plate results, so different properties are printed for the same columns.
var counterflowEnthalpy = HeatExchangersControllers.CalculateCounterflowEnthalpy(Make("CFE-600")).Results;
Show("Counterflow enthalpy", "winter", counterflowEnthalpy.Winter.OutputTemperature.H, counterflowEnthalpy.Winter.OutputTemperature.C, counterflowEnthalpy.Winter.TemperatureEfficiency.H, counterflowEnthalpy.Winter.HeatRecovery.H);
Show("Counterflow enthalpy", "summer", counterflowEnthalpy.Summer.OutputTemperature.C, counterflowEnthalpy.Summer.OutputTemperature.H, counterflowEnthalpy.Summer.TemperatureEfficiency.H, counterflowEnthalpy.Summer.HeatRecovery.H);
var crossflow = HeatExchangersControllers.CalculateCrossflowNonEnthalpy(Make("CR-600")).Results;
Show("Crossflow", "winter", crossflow.Winter.OutputTemperature.H, crossflow.Winter.OutputTemperature.C, crossflow.Winter.TemperatureEfficiencyDry.H, crossflow.Winter.HeatRecoveryWet.H);
Show("Crossflow", "summer", crossflow.Summer.OutputTemperature.C, crossflow.Summer.OutputTemperature.H, crossflow.Summer.TemperatureEfficiencyDry.H, crossflow.Summer.HeatRecoveryWet.H);
var crossflowEnthalpy = HeatExchangersControllers.CalculateCrossflowEnthalpy(Make("CRE-600")).Results;
Show("Crossflow enthalpy", "winter", crossflowEnthalpy.Winter.OutputTemperature.H, crossflowEnthalpy.Winter.OutputTemperature.C, crossflowEnthalpy.Winter.TemperatureEfficiency.H, crossflowEnthalpy.Winter.HeatRecovery.H);
Show("Crossflow enthalpy", "summer", crossflowEnthalpy.Summer.OutputTemperature.C, crossflowEnthalpy.Summer.OutputTemperature.H, crossflowEnthalpy.Summer.TemperatureEfficiency.H, crossflowEnthalpy.Summer.HeatRecovery.H);
// For the rotary exchanger the printed efficiency is the wet temperature efficiency, where the
// plate results print the dry one.
var rotary = HeatExchangersControllers.CalculateRotary(Make("ROT-1200")).Results;
Show("Rotary", "winter", rotary.Winter.OutputTemperature.H, rotary.Winter.OutputTemperature.C, rotary.Winter.TemperatureEfficiencyWet.H, rotary.Winter.HeatRecoveryWet.H);
Show("Rotary", "summer", rotary.Summer.OutputTemperature.C, rotary.Summer.OutputTemperature.H, rotary.Summer.TemperatureEfficiencyWet.H, rotary.Summer.HeatRecoveryWet.H);
var rotaryEnthalpy = HeatExchangersControllers.CalculateRotaryEnthalpy(Make("ROTE-1200")).Results;
Show("Rotary enthalpy", "winter", rotaryEnthalpy.Winter.OutputTemperature.H, rotaryEnthalpy.Winter.OutputTemperature.C, rotaryEnthalpy.Winter.TemperatureEfficiency.H, rotaryEnthalpy.Winter.HeatRecovery.H);
Show("Rotary enthalpy", "summer", rotaryEnthalpy.Summer.OutputTemperature.C, rotaryEnthalpy.Summer.OutputTemperature.H, rotaryEnthalpy.Summer.TemperatureEfficiency.H, rotaryEnthalpy.Summer.HeatRecovery.H);

// A winter supply warmer than the extract is rejected by the plate calculations.
try
{
    // Only the winter supply changes, from -10 °C to 25 °C, which makes that stream 3 K warmer
    // than the 22 °C extract. The return value is ignored; only the thrown exception matters here.
    HeatExchangersControllers.CalculateCounterflowNonEnthalpy(Make("CF-600", winterSupplyTemperature: 25));
}
catch (Exception exception)
{
    // Any exception type is caught and only its message is printed, so the program still ends
    // normally after the rejected case.
    Console.WriteLine($"Counterflow, winter supply 25 °C above extract 22 °C: rejected with {exception.Message}");
}
