/*
 * Builds one spreadsheet per air handling unit by filling an Excel template with five curves of
 * airflow against available pressure, plus the sound power values calculated at each curve point.
 * CalculateAll runs a fixed set of searches through LibInterface, turns each result into
 * AhuDataFromSearch items and passes them to Calculate one at a time. Calculate builds the curves
 * in one of two ways: from fitted fan and loss polynomials, using GetUnitPressure, the two
 * first-approach searches, root finding and GetChartPoints, or from hard-coded tables when called
 * manually. It then recalculates the unit at every curve point and writes the results row by row
 * before saving. Calculate sets the static MaxFlow and GetChartPoints reads it, so curve building
 * depends on that assignment coming first.
 */
using AKompakt;
using AKompakt.Classes;
using AKompakt.Enums;
using AKompakt.Structures;
using Newtonsoft.Json;
using SpreadsheetLight;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Rendanex.Classes
{
    internal static class MagicCadCharts
    {
        /// <summary>
        /// Upper flow limit of the unit being processed. Calculate overwrites it for each unit, and
        /// GetChartPoints clamps each curve's end flow to it.
        /// </summary>
        private static double MaxFlow;

        /// <summary>
        /// One chart point of flow and pressure. Both are stored as integers, so callers truncate
        /// doubles when creating it; for example 1234.9 becomes 1234.
        /// </summary>
        private struct DataPoint
        {
            public int X { get; set; }
            public int Y { get; set; }
            public DataPoint(int x, int y)
            {
                X = x;
                Y = y;
            }
        }

        /// <summary>
        /// Runs the fixed searches in order and calculates every unit each one returns. Each result
        /// is a JSON list: its first item is a JSON array of unit codes and its second an array of
        /// coefficient strings matched by index, so the coefficients array needs at least as many
        /// entries as the codes array. The shared list is cleared after each batch so a batch's
        /// units are not calculated again with the next one.
        /// </summary>
        internal static void CalculateAll()
        {
            LibInterface _libInterface = new LibInterface();
            // One set of conditions shared by every unit calculation in this run; it ends up in
            // each AhuCalculate call inside Calculate.
            TempHumidData wthd = new TempHumidData(-10, 90, 25, 50, 10, 70, true, false, 80, 60, 15, 7, 12,
                25, 0, 0, 0, 0, 0, 0, 0, 0, false, false, false, false, 2, false, 45, 20, 0, 5, 0, 0);
            List<AhuDataFromSearch> ahuDataFromSearch = new List<AhuDataFromSearch>();
            // Each fan value runs two searches, size 5 at 900 and size 1 at 2000, both with the
            // same minimum and maximum airflow and pressure.
            foreach (int FanManufacturer in new int[] { 0, 8, 10 })
            {
                var data = JsonConvert.DeserializeObject<List<string>>(_libInterface.Search(
                    manufacturer: 1, size: 5, month: 0, year: 1,
                    frostProtection: 0, heater: 0, cooler: 0, rotorWave: 0,
                    fan: FanManufacturer,
                    sameAirflows: 1,
                    supplyMinAirflow: 900, supplyMinPressure: 50,
                    supplyMaxAirflow: 900, supplyMaxPressure: 50,
                    alwaysCalculate: true,
                    supplyMinCapacity: 200, supplyMinCapacityStep: 50,
                    supplyMaxCapacity: 200, supplyMaxCapacityStep: 50));
                // data[0] and data[1] are themselves JSON-encoded arrays, so they are deserialized
                // a second time.
                string[] codes = JsonConvert.DeserializeObject<string[]>(data[0]);
                string[] coefficients = JsonConvert.DeserializeObject<string[]>(data[1]);
                for (int i = 0; i < codes.Length; i++)
                {
                    ahuDataFromSearch.Add(new AhuDataFromSearch(codes[i], coefficients[i],
                        0, false));
                }

                // Calculate skips any unit whose output file already exists, so a unit returned by
                // several searches is written only once.
                foreach (var item in ahuDataFromSearch)
                {
                    Calculate(item, 0, wthd);
                }
                ahuDataFromSearch.Clear();

                data = JsonConvert.DeserializeObject<List<string>>(_libInterface.Search(
                    manufacturer: 1, size: 1, month: 0, year: 1,
                    frostProtection: 0, heater: 0, cooler: 0, rotorWave: 0,
                    fan: FanManufacturer,
                    sameAirflows: 1,
                    supplyMinAirflow: 2000, supplyMinPressure: 50,
                    supplyMaxAirflow: 2000, supplyMaxPressure: 50,
                    alwaysCalculate: true,
                    supplyMinCapacity: 200, supplyMinCapacityStep: 50,
                    supplyMaxCapacity: 200, supplyMaxCapacityStep: 50));
                codes = JsonConvert.DeserializeObject<string[]>(data[0]);
                coefficients = JsonConvert.DeserializeObject<string[]>(data[1]);
                for (int i = 0; i < codes.Length; i++)
                {
                    ahuDataFromSearch.Add(new AhuDataFromSearch(codes[i], coefficients[i],
                        0, false));
                }

                foreach (var item in ahuDataFromSearch)
                {
                    Calculate(item, 0, wthd);
                }
                ahuDataFromSearch.Clear();
            }

            // The remaining four searches use fan 0 only: size 4 at 900 and 2500, then size 3 at
            // 900 and 2500 with year 0 and maximum airflow and pressure set to 0.
            var data1 = JsonConvert.DeserializeObject<List<string>>(_libInterface.Search(
                    manufacturer: 1, size: 4, month: 0, year: 1,
                    frostProtection: 0, heater: 0, cooler: 0, rotorWave: 0,
                    fan: 0,
                    sameAirflows: 1,
                    supplyMinAirflow: 900, supplyMaxAirflow: 900,
                    supplyMinPressure: 50, supplyMaxPressure: 50,
                    alwaysCalculate: true,
                    supplyMinCapacity: 200, supplyMaxCapacity: 200,
                    supplyMinCapacityStep: 50,
                    supplyMaxCapacityStep: 50));
            string[] codes1 = JsonConvert.DeserializeObject<string[]>(data1[0]);
            string[] coefficients1 = JsonConvert.DeserializeObject<string[]>(data1[1]);
            for (int i = 0; i < codes1.Length; i++)
            {
                ahuDataFromSearch.Add(new AhuDataFromSearch(codes1[i], coefficients1[i],
                    0, false));
            }

            foreach (var item in ahuDataFromSearch)
            {
                Calculate(item, 0, wthd);
            }

            ahuDataFromSearch.Clear();

            var data2 = JsonConvert.DeserializeObject<List<string>>(_libInterface.Search(
                    manufacturer: 1, size: 4, month: 0, year: 1,
                    frostProtection: 0, heater: 0, cooler: 0, rotorWave: 0,
                    fan: 0,
                    sameAirflows: 1,
                    supplyMinAirflow: 2500, supplyMaxAirflow: 2500,
                    supplyMinPressure: 50, supplyMaxPressure: 50,
                    alwaysCalculate: true,
                    supplyMinCapacity: 200, supplyMaxCapacity: 200,
                    supplyMinCapacityStep: 50,
                    supplyMaxCapacityStep: 50));
            string[] codes2 = JsonConvert.DeserializeObject<string[]>(data2[0]);
            string[] coefficients2 = JsonConvert.DeserializeObject<string[]>(data2[1]);
            for (int i = 0; i < codes2.Length; i++)
            {
                ahuDataFromSearch.Add(new AhuDataFromSearch(codes2[i], coefficients2[i],
                    0, false));
            }
            foreach (var item in ahuDataFromSearch)
            {
                Calculate(item, 0, wthd);
            }

            ahuDataFromSearch.Clear();

            var data3 = JsonConvert.DeserializeObject<List<string>>(_libInterface.Search(
                    manufacturer: 1, size: 3, month: 0, year: 0,
                    frostProtection: 0, heater: 0, cooler: 0, rotorWave: 0,
                    fan: 0, sameAirflows: 1,
                    supplyMinAirflow: 900, supplyMinPressure: 50,
                    supplyMaxAirflow: 0, supplyMaxPressure: 0,
                    alwaysCalculate: true,
                    supplyMinCapacity: 200, supplyMinCapacityStep: 50,
                    supplyMaxCapacity: 200, supplyMaxCapacityStep: 50));
            string[] codes3 = JsonConvert.DeserializeObject<string[]>(data3[0]);
            string[] coefficients3 = JsonConvert.DeserializeObject<string[]>(data3[1]);
            for (int i = 0; i < codes3.Length; i++)
            {
                ahuDataFromSearch.Add(new AhuDataFromSearch(codes3[i], coefficients3[i],
                    0, false));
            }
            foreach (var item in ahuDataFromSearch)
            {
                Calculate(item, 0, wthd);
            }

            ahuDataFromSearch.Clear();

            var data4 = JsonConvert.DeserializeObject<List<string>>(_libInterface.Search(
                    manufacturer: 1, size: 3, month: 0, year: 0,
                    frostProtection: 0, heater: 0, cooler: 0, rotorWave: 0,
                    fan: 0, sameAirflows: 1,
                    supplyMinAirflow: 2500, supplyMinPressure: 50,
                    supplyMaxAirflow: 0, supplyMaxPressure: 0,
                    alwaysCalculate: true,
                    supplyMinCapacity: 200, supplyMinCapacityStep: 50,
                    supplyMaxCapacity: 200, supplyMaxCapacityStep: 50));
            string[] codes4 = JsonConvert.DeserializeObject<string[]>(data4[0]);
            string[] coefficients4 = JsonConvert.DeserializeObject<string[]>(data4[1]);
            for (int i = 0; i < codes4.Length; i++)
            {
                ahuDataFromSearch.Add(new AhuDataFromSearch(codes4[i], coefficients4[i],
                    0, false));
            }
            foreach (var item in ahuDataFromSearch)
            {
                Calculate(item, 0, wthd);
            }
        }

        /// <summary>
        /// Writes the spreadsheet for one unit, named after its code with '/' replaced by '_'. Four
        /// outcomes: skipped when that file already exists; dropped without saving for two fan
        /// cases; saved with a BAD_ prefix when a curve fails the checks; otherwise saved under the
        /// plain name. With manually set, the curves come from fixed tables instead of the unit's
        /// polynomials.
        /// </summary>
        internal static void Calculate(AhuDataFromSearch ahuDataFromSearch, int rotorWave, TempHumidData wthd, bool manually = false)
        {
            // Only the plain name is checked, so a unit that earlier produced a BAD_ file is
            // calculated again on the next run.
            if (File.Exists(ahuDataFromSearch.AhuCode.Replace('/', '_') + ".xlsx"))
            {
                return;
            }

            SLDocument sl = new SLDocument("MagicCadTemplate.xlsx");

            // Options
            int j = 4;
            // j is the sheet row and k the column cursor. Row 4 receives the header cells and the
            // first data point, and each later point moves j down one row.
            int k = 1;

            // The coefficient string is split on '_'. Index 3 holds the water coefficient, index 4
            // a semicolon-separated list of rotor coefficients, and index 5 the diameter and wheel
            // count as "diameter;count". Parsing uses the current culture, and a string with fewer
            // than six parts throws.
            string[] s = ahuDataFromSearch.Coefficients.Split('_');
            double _kWater = double.Parse(s[3]);
            var _kRot = s[4].Split(';').Select(double.Parse).ToArray();
            double _rotDiam = double.Parse(s[5].Split(';')[0]);
            int _wheelsCount = int.Parse(s[5].Split(';')[1]);
            // Must be set before any GetChartPoints call below, since that method clamps to it.
            MaxFlow = ahuDataFromSearch.MaxFlow;
            double minAirflowForPlot = ahuDataFromSearch.MinFlowForPlot;
            // For these codes the lower flow bound drops to 0. That bound is used both for curve
            // start flows and for the axis cell.
            if (ahuDataFromSearch.AhuCode.Contains("RENDANEX"))
            {
                if (ahuDataFromSearch.AhuCode.Contains("C6") || ahuDataFromSearch.AhuCode.Contains("C6M") ||
                    ahuDataFromSearch.AhuCode.Contains("C8") ||
                    (ahuDataFromSearch.AhuCode.Contains("R-200-V") && ahuDataFromSearch.AhuCode.Contains("C4")))
                {
                    minAirflowForPlot = 0;
                }
            }
            // The unit model used for the fan data lookups and for every per-point calculation.
            // Its initial flows are replaced at each point by SetFlowPressData.
            ObrobexAhu ahu = new ObrobexAhu(
                new FlowPressData(1200, 40, 1200, 40, true),
                new FlowPressData(0, 0, 0, 0, false),
                0, 0, (RotorWave)rotorWave,
                false, 0, FilterClass.Class_2, FilterClass.Class_1, false, ahuDataFromSearch.AhuID, 0, true, false,
                false, false);

            VentilatorData ventilatorData = new VentilatorData();
            // Five curves: index 0 is the lowest and index 4 the top one, which in polynomial mode
            // comes from the maximum fan polynomial. Every per-curve array below is indexed the
            // same way.
            int numPoints = 5;
            double[][] FanPerformanceSupply = new double[numPoints][];
            double[][] FanPerformanceExhaust = new double[numPoints][];
            double[] flowSupply = new double[numPoints];
            double[] flowExhaust = new double[numPoints];
            double[] flowFanSupply = new double[numPoints];
            double[] flowFanExhaust = new double[numPoints];
            double[] maxPressure = new double[numPoints];
            double[] maxPressureExhaust = new double[numPoints];
            List<DataPoint>[] supply = new List<DataPoint>[numPoints];
            List<DataPoint>[] exhaust = new List<DataPoint>[numPoints];
            // For supply-exhaust fans working right now
            if (!manually)
            {
                // For these fan cases no output file is written, so the unit is not skipped on
                // later runs either.
                if ((ahu.SelectUnitData.AhuGeneralData.FanManufacturer == 2 &&
                    !string.IsNullOrEmpty(ahu.SelectUnitData.MagiCadData.FanDataPM)) ||
                    ahu.SelectUnitData.AhuGeneralData.FanManufacturer == 4)
                {
                    sl.CloseWithoutSaving();
                    return;
                }

                // Filter specific pressure drop
                double[] _kFilterSupply = ahu.SelectUnitData.MagiCadData.FilterPdSupply;
                double[] _kFilterExhaust = ahu.SelectUnitData.MagiCadData.FilterPdExhaust;
                double[] _casingPdSupply = ahu.SelectUnitData.MagiCadData.CasingPdSupply;
                double[] _casingPdExhaust = ahu.SelectUnitData.MagiCadData.CasingPdExhaust;
                double[] speedRatio = new double[numPoints];

                FanPerformanceSupply[numPoints - 1] = ahu.SelectUnitData.MagiCadData.FanPerformanceMaxSupply;
                // The top curve uses the full fan polynomial for each side.
                FanPerformanceExhaust[numPoints - 1] = ahu.SelectUnitData.MagiCadData.FanPerformanceMaxExhaust;
                // Get max ahu flow
                flowSupply[numPoints - 1] = Math.Floor(NumMethods.RootFinding(q0 => GetUnitPressure(q0,
                    FanPerformanceSupply[numPoints - 1], _casingPdSupply, _kFilterSupply, _kRot, _rotDiam,
                    _wheelsCount, _kWater), 0.7 * MaxFlow, MaxFlow));
                // Together with the supply line above, this finds the flow where fan pressure
                // minus unit losses reaches zero. The search runs between 70% and 100% of MaxFlow
                // and the result is floored. The exhaust side passes 0 for the water coefficient,
                // so no water term counts there.
                flowExhaust[numPoints - 1] = Math.Floor(NumMethods.RootFinding(q0 => GetUnitPressure(q0,
                    FanPerformanceExhaust[numPoints - 1], _casingPdExhaust, _kFilterExhaust, _kRot, _rotDiam,
                    _wheelsCount, 0), 0.7 * MaxFlow, MaxFlow));
                // Get max fan flow
                double maxFanSupply = MaxFanFlowFirstApproach(FanPerformanceSupply[numPoints - 1], MaxFlow);
                // Despite its name, maxPressure holds a flow: the root of GetUnitPressure with all
                // loss inputs zero. The search runs between 90% of the first-approach estimate and
                // the estimate itself.
                maxPressure[numPoints - 1] = Math.Floor(NumMethods.RootFinding(q0 => GetUnitPressure(q0,
                    FanPerformanceSupply[numPoints - 1], new double[7], new double[2], new double[3], 0, 0, 0), 0.9 * maxFanSupply, maxFanSupply));
                // The exhaust estimate starts from 90% of the supply estimate instead of MaxFlow.
                double maxFanExhaust = MaxFanFlowFirstApproach(FanPerformanceExhaust[numPoints - 1], 0.9 * maxFanSupply);
                maxPressureExhaust[numPoints - 1] = Math.Floor(NumMethods.RootFinding(q0 => GetUnitPressure(q0,
                    FanPerformanceExhaust[numPoints - 1], new double[7], new double[2], new double[3], 0, 0, 0), 0.9 * maxFanExhaust, maxFanExhaust));

                // First and last point
                var result = ventilatorData.GetFanPerformance(1, ahu.SelectUnitData.AhuGeneralData.FanManufacturer,
                    ahu.SelectUnitData.AhuGeneralData.FanId, MaxFlow,
                    FanPerformanceSupply[numPoints - 1][10], 0.35, 0.35 * maxPressure[numPoints - 1]);
                // The lowest curve comes from GetFanPerformance with ratio 0.35 and 35% of the top
                // curve's zero-loss flow. Item1 is that curve's coefficient array and Item2 its
                // start flow. Index 10 of the top coefficient array is also passed, so that array
                // needs at least eleven entries.
                FanPerformanceSupply[0] = result.Item1;
                flowFanSupply[0] = result.Item2;
                var result2 = ventilatorData.GetFanPerformance(1, ahu.SelectUnitData.AhuGeneralData.FanManufacturer,
                    ahu.SelectUnitData.AhuGeneralData.FanId, MaxFlow,
                    FanPerformanceExhaust[numPoints - 1][10], 0.35, 0.35 * maxPressureExhaust[numPoints - 1]);
                FanPerformanceExhaust[0] = result2.Item1;
                flowFanExhaust[0] = result2.Item2;

                // The lowest curve's end flow is bracketed between its start flow and the first
                // probed flow where net unit pressure drops to 3 or less, then found by root
                // finding and floored.
                double maxAhuFlowSupply = MaxAhuFlowFirstApproach(FanPerformanceSupply[0], _casingPdSupply, _kFilterSupply, _kRot, _rotDiam, _wheelsCount, _kWater, flowFanSupply[0]);
                flowSupply[0] = Math.Floor(NumMethods.RootFinding(q0 => GetUnitPressure(q0,
                    FanPerformanceSupply[0], _casingPdSupply, _kFilterSupply, _kRot, _rotDiam, _wheelsCount,
                    _kWater), flowFanSupply[0], maxAhuFlowSupply));
                double maxAhuFlowExhaust = MaxAhuFlowFirstApproach(FanPerformanceExhaust[0], _casingPdExhaust, _kFilterExhaust, _kRot, _rotDiam, _wheelsCount, 0, flowFanExhaust[0]);
                flowExhaust[0] = Math.Floor(NumMethods.RootFinding(q0 => GetUnitPressure(q0,
                    FanPerformanceExhaust[0], _casingPdExhaust, _kFilterExhaust, _kRot, _rotDiam, _wheelsCount,
                    0), flowFanExhaust[0], maxAhuFlowExhaust));

                // Zero-loss flow of the lowest curve, estimated from its end flow and used below
                // to interpolate the middle curves.
                maxFanSupply = MaxFanFlowFirstApproach(FanPerformanceSupply[0], flowSupply[0]);
                maxPressure[0] = Math.Floor(NumMethods.RootFinding(q0 => GetUnitPressure(q0,
                    FanPerformanceSupply[0], new double[7], new double[2], new double[3], 0, 0, 0), 0.9 * maxFanSupply, maxFanSupply));

                maxFanExhaust = MaxFanFlowFirstApproach(FanPerformanceExhaust[0], flowExhaust[0]);
                maxPressureExhaust[0] = Math.Floor(NumMethods.RootFinding(q0 => GetUnitPressure(q0,
                    FanPerformanceExhaust[0], new double[7], new double[2], new double[3], 0, 0, 0), 0.9 * maxFanExhaust, maxFanExhaust));

                // Middle curves are spaced evenly between the lowest and top curves. For example,
                // end flows of 1000 and 3000 give 1500, 2000 and 2500 for n = 1 to 3, with speed
                // ratios 0.5, 0.667 and 0.833 against the top end flow.
                for (int n = 1; n < numPoints - 1; n++)
                {
                    flowSupply[n] = flowSupply[0] + n * (flowSupply[numPoints - 1] - flowSupply[0]) / (numPoints - 1);
                    flowExhaust[n] = flowExhaust[0] + n * (flowExhaust[numPoints - 1] - flowExhaust[0]) / (numPoints - 1);
                    maxPressure[n] = maxPressure[0] + n * (maxPressure[numPoints - 1] - maxPressure[0]) / (numPoints - 1);
                    maxPressureExhaust[n] = maxPressureExhaust[0] + n * (maxPressureExhaust[numPoints - 1] - maxPressureExhaust[0]) / (numPoints - 1);
                    speedRatio[n] = flowSupply[n] / flowSupply[numPoints - 1];

                    // GetFanPerformance receives n + 1 as its first argument, so the lowest curve
                    // is requested with 1 and the middle curves with 2 to 4.
                    result = ventilatorData.GetFanPerformance(n + 1, ahu.SelectUnitData.AhuGeneralData.FanManufacturer,
                        ahu.SelectUnitData.AhuGeneralData.FanId, MaxFlow,
                        FanPerformanceSupply[numPoints - 1][10], speedRatio[n], maxPressure[n]);
                    FanPerformanceSupply[n] = result.Item1;
                    flowFanSupply[n] = result.Item2;

                    // Only fan manufacturer 1 gets its own exhaust curve. Any other value reuses
                    // the supply coefficients and start flow, and both sides take their speed
                    // ratio from the supply end flows.
                    if (ahu.SelectUnitData.AhuGeneralData.FanManufacturer == 1)
                    {
                        result = ventilatorData.GetFanPerformance(n + 1, ahu.SelectUnitData.AhuGeneralData.FanManufacturer,
                            ahu.SelectUnitData.AhuGeneralData.FanId, MaxFlow,
                            FanPerformanceExhaust[numPoints - 1][10], speedRatio[n], maxPressureExhaust[n]);
                        FanPerformanceExhaust[n] = result.Item1;
                        flowFanExhaust[n] = result.Item2;
                    }
                    else
                    {
                        FanPerformanceExhaust[n] = FanPerformanceSupply[n];
                        flowFanExhaust[n] = flowFanSupply[n];
                    }
                }

                // The top curve's start flows are not calculated. Supply takes 1.2 times the last
                // middle curve's supply start, and exhaust takes that same supply start unchanged.
                flowFanSupply[numPoints - 1] = flowFanSupply[numPoints - 2] * 1.2;
                flowFanExhaust[numPoints - 1] = flowFanSupply[numPoints - 2];
                for (int n = 0; n < numPoints; n++)
                {
                    // Start flows are raised to the lower flow bound, so no curve starts below the
                    // plotted axis.
                    flowFanSupply[n] = Math.Max(flowFanSupply[n], minAirflowForPlot);
                    flowFanExhaust[n] = Math.Max(flowFanExhaust[n], minAirflowForPlot);
                    // Each curve runs from its start flow up to its end flow; the end flow comes
                    // from a root search near flowSupply.
                    supply[n] = GetChartPoints(FanPerformanceSupply[n], _casingPdSupply,
                        _kFilterSupply, _kRot, _rotDiam, _wheelsCount, _kWater, flowSupply[n], flowFanSupply[n]);
                    // Supply-only units get the supply curve copied to exhaust.
                    if (ahu.SelectUnitData.AhuOptionsData.AhuType == AhuType.Supply)
                    {
                        exhaust[n] = supply[n];
                    }
                    else
                    {
                        exhaust[n] = GetChartPoints(FanPerformanceExhaust[n], _casingPdExhaust,
                            _kFilterExhaust, _kRot, _rotDiam, _wheelsCount, 0, flowExhaust[n], flowFanExhaust[n]);
                    }
                }

                for (int n = 0; n < numPoints; n++)
                {
                    // Every curve must have exactly five points and no negative pressure before
                    // anything is written. Otherwise a message goes into cell (4,1) and the
                    // template is saved under a BAD_ name. This also keeps the later loops from
                    // indexing past a short list.
                    if (supply[n].Count != 5 || exhaust[n].Count != 5)
                    {
                        sl.SetCellValue(j, k++, "Nesigavo nupiesti kreives");
                        sl.SaveAs("BAD_" + ahuDataFromSearch.AhuCode.Replace('/', '_') + ".xlsx");
                        sl.Dispose();
                        return;
                    }
                    if (supply[n].Where(point => point.Y < 0).Count() > 0 || exhaust[n].Where(point => point.Y < 0).Count() > 0)
                    {
                        sl.SetCellValue(j, k++, "Kreiveje kazkodel neigiamos vertes");
                        sl.SaveAs("BAD_" + ahuDataFromSearch.AhuCode.Replace('/', '_') + ".xlsx");
                        sl.Dispose();
                        return;
                    }
                }
            }
            // For simple Rendanex
            else
            {
                for (int n = 0; n < numPoints; n++)
                {
                    // Manual mode creates the lists here because the tables below fill them
                    // directly.
                    supply[n] = new List<DataPoint>();
                    exhaust[n] = new List<DataPoint>();
                }

                // Each row holds curve index, flow and pressure, five rows per curve in curve
                // order. The exhaust table must match this one row for row, because its own curve
                // index is never read.
                int[,] supplyCurvePoints =
                {
                    {0,1400,300},
                    {0,1925, 274},
                    {0,2450, 220},
                    {0,2975, 140},
                    {0,3500, 0},

                    {1,1400, 600},
                    {1,2363, 532},
                    {1,3225, 410},
                    {1,3988, 245},
                    {1,4850, 0},

                    {2,1400, 900},
                    {2,2800, 790},
                    {2,4000, 600},
                    {2,5000, 350},
                    {2,6200, 0},

                    {3,1400, 1200},
                    {3,3000, 1060},
                    {3,4500, 830},
                    {3,5800, 530},
                    {3,7000, 220},

                    {4,1400, 1500},
                    {4,2800, 1370},
                    {4,4200, 1180},
                    {4,5600, 927},
                    {4,7000, 629}
                };

                int[,] exhaustCurvePoints =
                {
                    {0,1400,301},
                    {0,1925, 277},
                    {0,2450, 225},
                    {0,2975, 143},
                    {0,3500, 0},

                    {1,1400, 602},
                    {1,2363, 536},
                    {1,3225, 415},
                    {1,3988, 249},
                    {1,4850, 0},

                    {2,1400, 902},
                    {2,2800, 795},
                    {2,4000, 605},
                    {2,5000, 355},
                    {2,6200, 0},

                    {3,1400, 1203},
                    {3,3000, 1063},
                    {3,4500, 835},
                    {3,5800, 534},
                    {3,7000, 226},

                    {4,1400, 1504},
                    {4,2800, 1385},
                    {4,4200, 1182},
                    {4,5600, 930},
                    {4,7000, 640}
                };

                // The supply table's curve index decides where both points go, so both tables need
                // the same row count and order.
                for (int i = 0; i < supplyCurvePoints.GetLength(0); i++)
                {
                    int row = supplyCurvePoints[i, 0];
                    int x = supplyCurvePoints[i, 1];
                    int y = supplyCurvePoints[i, 2];
                    int x2 = exhaustCurvePoints[i, 1];
                    int y2 = exhaustCurvePoints[i, 2];

                    DataPoint point = new DataPoint { X = x, Y = y };
                    DataPoint point2 = new DataPoint { X = x2, Y = y2 };

                    supply[row].Add(point);
                    exhaust[row].Add(point2);
                }
            }


            // Header cells fill columns 1 to 16 of row 4: ten fixed cells, two duct connection
            // cells and four axis limits. The first point's data then starts at column 17.
            sl.SetCellValue(j, k++, "-");
            sl.SetCellValue(j, k++, ahuDataFromSearch.AhuCode);
            sl.SetCellValue(j, k++, "AHU_SUP_EXH");
            sl.SetCellValue(j, k++, "-");
            sl.SetCellValue(j, k++, "-");
            sl.SetCellValue(j, k++, "-");
            sl.SetCellValue(j, k++, "-");

            sl.SetCellValue(j, k++, "www.magigcad.com");
            sl.SetCellValue(j, k++, "0");
            sl.SetCellValue(j, k++, "40");

            string _connection = ahu.SelectUnitData.AhuGeneralData.DuctConnection;
            // The first two characters of the connection string are dropped, and a value shorter
            // than two characters throws. A value containing '×' goes in the second connection
            // column and any other value in the first.
            _connection = _connection.Remove(0, 2);
            if (_connection.Contains("×"))
            {
                sl.SetCellValue(j, k++, "-");
                sl.SetCellValue(j, k++, _connection);
            }
            else
            {
                sl.SetCellValue(j, k++, _connection);
                sl.SetCellValue(j, k++, "-");
            }

            // Axis flow limits divide by 3.6 and round up to a multiple of 100. For example, 1400
            // gives 388.9, then 3.889, rounded up to 4 and written as 400.
            sl.SetCellValue(j, k++, Math.Max(0, Math.Ceiling((minAirflowForPlot) / 3.6 * 0.01) * 100));
            // The flow and pressure maxima come from curve 4 alone. The pressure limit is capped
            // at 900, so a maximum of 1504 rounds to 1600 but 900 is written.
            double maxX = Math.Max(supply[4].Select(dp => dp.X).Max(), exhaust[4].Select(dp => dp.X).Max());
            sl.SetCellValue(j, k++, Math.Ceiling((maxX) / 3.6 * 0.01) * 100);
            sl.SetCellValue(j, k++, 0);
            double maxY = Math.Max(supply[4].Select(dp => dp.Y).Max(), exhaust[4].Select(dp => dp.Y).Max());
            sl.SetCellValue(j, k++, Math.Min(900, Math.Ceiling((maxY) * 0.01) * 100));

            // Zero flows, passed as the second argument of every SetFlowPressData call below.
            FlowPressData fp = new FlowPressData(0, 0, 0, 0, false);
            // The supply voltage text loses its first three characters, and the rest must parse as
            // an integer.
            int supplyVoltage = int.Parse(ahu.SelectUnitData.AhuGeneralData.SupplyVoltage.Remove(0, 3));
            // Each curve point gets one row. The point's supply and exhaust values are applied to
            // the unit, the unit is recalculated with the run's conditions, and 52 cells follow:
            // flows divided by 3.6, pressures, the curve index, the voltage and four sets of eight
            // sound power values.
            for (int n = 0; n < numPoints; n++)
            {
                for (int m = 0; m < 5; m++)
                {
                    FlowPressData fp2 = new FlowPressData(supply[n][m].X, supply[n][m].Y,
                        exhaust[n][m].X, exhaust[n][m].Y, true);
                    ahu.SetFlowPressData(fp2, fp);
                    ahu.AhuCalculate(wthd, null);
                    // A failed calculation writes a note into cell (7,1), which data rows never
                    // use because they start at column 17. The row for that point is still
                    // written.
                    if (ahu.CalculationUnitData.ErrorCode != 0)
                    {
                        sl.SetCellValue(7, 1, "Buvo klaidų skaičiuojant įrenginį");
                    }

                    sl.SetCellValue(j, k++, supply[n][m].X / 3.6);
                    sl.SetCellValue(j, k++, supply[n][m].Y);
                    sl.SetCellValue(j, k++, n);
                    sl.SetCellValue(j, k++, supplyVoltage);
                    sl.SetCellValue(j, k++, supply[n][m].X / 3.6);
                    sl.SetCellValue(j, k++, supply[n][m].Y);
                    for (int i = 0; i < 8; i++)
                    {
                        sl.SetCellValue(j, k++, ahu.CalculationUnitData.WinterVd.SupplyLw[i]);
                    }
                    sl.SetCellValue(j, k++, n);
                    sl.SetCellValue(j, k++, supply[n][m].X / 3.6);
                    sl.SetCellValue(j, k++, supply[n][m].Y);
                    for (int i = 0; i < 8; i++)
                    {
                        sl.SetCellValue(j, k++, ahu.CalculationUnitData.WinterVd.OutdoorLw[i]);
                    }
                    sl.SetCellValue(j, k++, n);
                    sl.SetCellValue(j, k++, exhaust[n][m].X / 3.6);
                    sl.SetCellValue(j, k++, exhaust[n][m].Y);
                    sl.SetCellValue(j, k++, n);
                    sl.SetCellValue(j, k++, supplyVoltage);
                    sl.SetCellValue(j, k++, exhaust[n][m].X / 3.6);
                    sl.SetCellValue(j, k++, exhaust[n][m].Y);
                    for (int i = 0; i < 8; i++)
                    {
                        sl.SetCellValue(j, k++, ahu.CalculationUnitData.WinterVd.ExtractLw[i]);
                    }
                    sl.SetCellValue(j, k++, n);
                    sl.SetCellValue(j, k++, exhaust[n][m].X / 3.6);
                    sl.SetCellValue(j, k++, exhaust[n][m].Y);
                    for (int i = 0; i < 8; i++)
                    {
                        sl.SetCellValue(j, k++, ahu.CalculationUnitData.WinterVd.ExhaustLw[i]);
                    }
                    sl.SetCellValue(j, k++, n);
                    j++;
                    // Resetting to 17 keeps every later point in the same columns as the first
                    // row, under the header values.
                    k = 17;
                }
            }

            // Saving under the plain name marks this unit as done for later runs.
            sl.SaveAs(ahuDataFromSearch.AhuCode.Replace('/', '_') + ".xlsx");
            sl.Dispose();
        }

        /// <summary>
        /// Builds up to five points along one curve: up to four pressure points from the start flow
        /// upward, then a final point at the end flow. The end flow is the root of GetUnitPressure,
        /// searched between 90% of _maxFlow and 110% of it plus 20, and clamped to MaxFlow. For
        /// example, an end flow of 3000 and a start of 1000 give a step of 500, with points at
        /// 1000, 1500, 2000, 2500 and (3000, 0).
        /// </summary>
        private static List<DataPoint> GetChartPoints(double[] _fanPerformance, double[] _casingPd, double[] _kFilter,
            double[] _kRot, double rotDiam, int wheelsCount, double _kWater, double _maxFlow, double _minFlow)
        {
            List<DataPoint> point = new List<DataPoint>();
            double flow = Math.Floor(NumMethods.RootFinding(q0 => GetUnitPressure(q0,
                _fanPerformance, _casingPd, _kFilter, _kRot, rotDiam, wheelsCount,
                _kWater), 0.9 * _maxFlow, 1.1 * _maxFlow + 20));
            // When clamped, the final point carries the actual pressure at MaxFlow and is dropped
            // if that pressure is not positive. That leaves four points, which Calculate treats as
            // a failed curve.
            bool flowClamped = false;
            if (flow > MaxFlow)
            {
                flowClamped = true;
                flow = MaxFlow;
            }
            // A start flow below 5 is raised to 5.
            _minFlow = Math.Max(_minFlow, 5);
            int counter = 5;
            double step = (flow - _minFlow) / (counter - 1);
            double currFlow = _minFlow;
            // Stops after four points, or when the current flow is within 0.1 of the end flow, so
            // a short range can yield fewer points.
            while (flow - currFlow > 0.1 && point.Count < 4)
            {
                double pd = GetUnitPressure(currFlow, _fanPerformance, _casingPd, _kFilter, _kRot, rotDiam,
                    wheelsCount, _kWater);
                // A positive pressure records the point and advances one step. Otherwise the flow
                // backs off by 80% of a step. If the failure happens exactly at the start flow,
                // the whole curve is rebuilt with a start flow 10 higher; that check is exact
                // equality.
                if (pd > 0)
                {
                    point.Add(new DataPoint((int)currFlow, (int)pd));
                    currFlow += step;
                }
                else
                {
                    if (currFlow > _minFlow)
                    {
                        currFlow -= step * 0.8;
                    }

                    if (currFlow == _minFlow)
                    {
                        return GetChartPoints(_fanPerformance, _casingPd, _kFilter, _kRot, rotDiam,
                            wheelsCount, _kWater, _maxFlow, _minFlow + 10);
                    }
                }
            }
            if (!flowClamped)
            {
                // Unclamped curves end at zero pressure, since the end flow is the root of the net
                // pressure.
                point.Add(new DataPoint((int)flow, 0));
            }
            else
            {
                double pd = GetUnitPressure(flow, _fanPerformance, _casingPd, _kFilter, _kRot, rotDiam,
                    wheelsCount, _kWater);
                if (pd > 0)
                {
                    point.Add(new DataPoint((int)flow, (int)pd));
                }
            }
            return point;
        }

        /// <summary>
        /// Net pressure the unit leaves at flow q: the fan polynomial minus the casing polynomial,
        /// the rotor drop, a quadratic water term and the filter's quadratic and linear terms. Its
        /// zero is the flow that every root search in Calculate and GetChartPoints looks for. For
        /// example, _kWater 0.00001 at q 1000 adds 10 to the losses. _kFilter needs at least two
        /// entries.
        /// </summary>
        private static double GetUnitPressure(double q, double[] _fanPerformance, double[] _casingPd, double[] _kFilter,
            double[] _kRot, double rotDiam, int wheelsCount, double _kWater)
        {
            double fanPerformance = NumberHelpers.Horner(q, _fanPerformance);
            double pressureLosses = NumberHelpers.Horner(q, _casingPd);
            pressureLosses += HeatExchangerData.GetRotorPd(_kRot, q, rotDiam, wheelsCount) +
                              _kWater * q * q + _kFilter[0] * q * q + _kFilter[1] * q;
            return fanPerformance - pressureLosses;
        }

        /// <summary>
        /// Steps q upward by half the fan pressure, at least 10, until the pressure is 3 or less,
        /// then returns the first probed flow that met this. Because the final pressure is at most
        /// 3, the last step added and the step removed are both 10. For example, starting at 1000
        /// with pressures 200, 50 and 2, it probes 1000, 1100 and 1125 and returns 1125. A start
        /// flow already at 3 or less comes back unchanged.
        /// </summary>
        private static double MaxFanFlowFirstApproach(double[] _fanPerformance, double q)
        {
            double p;
            do
            {
                p = NumberHelpers.Horner(q, _fanPerformance);
                q += Math.Max(0.5 * p, 10);
            } while (p > 3);
            return q -= Math.Max(0.5 * p, 10);
        }

        /// <summary>
        /// Same stepping search applied to net unit pressure, with a minimum step of 7. It returns
        /// the first probed flow where fan pressure minus losses is 3 or less, which Calculate uses
        /// as the upper bound for the lowest curve's end flow.
        /// </summary>
        private static double MaxAhuFlowFirstApproach(double[] _fanPerformance, double[] _casingPd, double[] _kFilter,
            double[] _kRot, double rotDiam, int wheelsCount, double _kWater, double q)
        {
            double p, p2;
            do
            {
                p = NumberHelpers.Horner(q, _fanPerformance);
                p2 = NumberHelpers.Horner(q, _casingPd);
                p2 += HeatExchangerData.GetRotorPd(_kRot, q, rotDiam, wheelsCount) +
                              _kWater * q * q + _kFilter[0] * q * q + _kFilter[1] * q;
                q += Math.Max(0.5 * (p - p2), 7);
            } while (p - p2 > 3);
            return q -= Math.Max(0.5 * (p - p2), 7);
        }
    }
}
