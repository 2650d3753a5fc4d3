/*
 * Backs the air handling unit selection view: it holds the units found by a search, the unit the
 * user picked, and a fan curve chart drawn with OxyPlot. Assigning the short list scans each unit
 * code for controller markers such as "-C4-" and sets flags that show or hide controller options.
 * Selecting a unit enables the matching controller block choices, clears conflicting check boxes
 * and, when the unit has a code, redraws the chart from its max and min curve points. The chart is
 * built once in the constructor from the static data context of MainParametersView, so that
 * context must exist first, and later updates reach series and axes by fixed index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using AKompakt.Structures;
using Rendanex.Views;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace Rendanex.ViewModels
{
    public class AhuListViewModel : INotifyPropertyChanged
    {
        private AhuDataFromSearch _selectedAhu;
        /// <summary>
        /// AHU подбор вентиляционного оборудования (Вар.1)
        /// </summary>
        public AhuDataFromSearch SelectedAhu
        {
            get => _selectedAhu;
            // The value is null when the unit list is emptied. The plot is redrawn only for a unit
            // with a code. SelectionChanged runs for every value, so the enable flags are reset
            // even when there is no unit or its code is null.
            set
            {
                _selectedAhu = value;
                OnPropertyChanged(nameof(SelectedAhu));

                if (value?.AhuCode != null)
                {
                    // The field is assigned before this call because UpdateAhuPlot reads
                    // SelectedAhu rather than taking the unit as an argument; the static
                    // AhuTypeValueOtk flag decides whether the exhaust point is shown.
                    UpdateAhuPlot(TypeSelectionView.dataContext.AhuTypeValueOtk);
                }

                SelectionChanged();
            }
        }

        /// <summary>
        /// Unlike GoodAhusSmallList, assigning this list only raises PropertyChanged and recomputes
        /// no controller flags.
        /// </summary>
        private List<AhuDataFromSearch> goodAhus;

        /// <summary>
        /// Список подобранного вент.оборудования 
        /// </summary>
        public List<AhuDataFromSearch> GoodAhus
        {
            get => goodAhus;
            set
            {
                goodAhus = value;
                OnPropertyChanged(nameof(GoodAhus));
            }
        }

        private List<AhuDataFromSearch> goodAhusSmallList;

        /// <summary>
        /// AHU подбор вентиляционного оборудования (Вар.2)
        /// </summary>
        public List<AhuDataFromSearch> GoodAhusSmallList
        {
            get => goodAhusSmallList;

            set
            {
                goodAhusSmallList = value;
                OnPropertyChanged(nameof(GoodAhusSmallList));
                // Assigning the list recomputes the controller flags at once. A null list would
                // fail inside FindSystemControllers, so assign an empty list to clear it.
                FindSystemControllers();
            }
        }

        #region bool_controlAutomatics

        private bool _systemControllerC3;

        /// <summary>
        /// The SystemController flags are written only by FindSystemControllers and
        /// ResetSystemControllers; their setters raise PropertyChanged on every assignment, even
        /// when the value is unchanged.
        /// </summary>
        public bool SystemControllerC3
        {
            get => _systemControllerC3;
            set
            {
                _systemControllerC3 = value;
                RaisePropertyChanged();
            }
        }

        private bool _systemControllerC4;

        public bool SystemControllerC4
        {
            get => _systemControllerC4;
            set
            {
                _systemControllerC4 = value;
                RaisePropertyChanged();
            }
        }

        private bool _systemControllerC5;

        public bool SystemControllerC5
        {
            get => _systemControllerC5;
            set
            {
                _systemControllerC5 = value;
                RaisePropertyChanged();
            }
        }

        private bool _systemControllerC6;

        public bool SystemControllerC6
        {
            get => _systemControllerC6;
            set
            {
                _systemControllerC6 = value;
                RaisePropertyChanged();
            }
        }

        private bool _systemControllerPanel;

        public bool SystemControllerPanel
        {
            get => _systemControllerPanel;
            set
            {
                _systemControllerPanel = value;
                RaisePropertyChanged();
            }
        }

        private bool _systemList;

        /// <summary>
        /// Отображение автоматики
        /// </summary>
        public bool SystemList
        {
            get => _systemList;
            set
            {
                _systemList = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        #region Выбор блока
        private bool _isCheckedControllerC62;

        /// <summary>
        /// The IsChecked setters raise PropertyChanged only when the value actually changes, so
        /// SelectionChanged can clear boxes repeatedly without flooding the view with
        /// notifications.
        /// </summary>
        public bool IsCheckedControllerC62
        {
            get => _isCheckedControllerC62;
            set
            {
                if (_isCheckedControllerC62 != value)
                {
                    _isCheckedControllerC62 = value;
                    RaisePropertyChanged();
                }
            }
        }

        private bool _isCheckedControllerC61;

        public bool IsCheckedControllerC61
        {
            get => _isCheckedControllerC61;
            set
            {
                if (_isCheckedControllerC61 != value)
                {
                    _isCheckedControllerC61 = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// This is the only check box that starts true, so before any unit is selected the C5 block
        /// is checked.
        /// </summary>
        private bool _isCheckedControllerC51 = true;

        public bool IsCheckedControllerC51
        {
            get => _isCheckedControllerC51;
            set
            {
                if (_isCheckedControllerC51 != value)
                {
                    _isCheckedControllerC51 = value;
                    RaisePropertyChanged();
                }
            }
        }

        private bool _isCheckedControllerC41;

        public bool IsCheckedControllerC41
        {
            get => _isCheckedControllerC41;
            set
            {
                if (_isCheckedControllerC41 != value)
                {
                    _isCheckedControllerC41 = value;
                    RaisePropertyChanged();
                }
            }
        }

        private bool _isCheckedControllerC31;

        public bool IsCheckedControllerC31
        {
            get => _isCheckedControllerC31;
            set
            {
                if (_isCheckedControllerC31 != value)
                {
                    _isCheckedControllerC31 = value;
                    RaisePropertyChanged();
                }
            }
        }
        #endregion

        #region bool_Check

        private bool _controlAutomaticsC31;
        /// <summary>
        /// Блок расширения
        /// </summary>
        public bool ControlAutomaticsC31
        {
           get => _controlAutomaticsC31;
           set 
           {
               _controlAutomaticsC31 = value;
               RaisePropertyChanged();
           }
        }
        
        private bool _controlAutomaticsC41;
        /// <summary>
        /// Базовый и расширенный блок, доп.функции
        /// </summary>
        public bool ControlAutomaticsC41 
        {
            get => _controlAutomaticsC41;
            set 
            {
                _controlAutomaticsC41 = value;
                RaisePropertyChanged();
            }
        }

        private bool _controlAutomaticsC51;
        /// <summary>
        /// Шкаф приточной и вытяжной вентиляции, смежника, с блоком комфорта и доп.функциями 
        /// </summary>
        public bool ControlAutomaticsC51
        {
            get => _controlAutomaticsC51;
            set 
            {
                _controlAutomaticsC51 = value;
                RaisePropertyChanged();
            }
        }

        private bool _controlAutomaticsC61;
        /// <summary>
        /// Базовый блок вентиляции
        /// </summary>
        public bool ControlAutomaticsC61
        {
            get => _controlAutomaticsC61;
            set 
            {
                _controlAutomaticsC61 = value;
                RaisePropertyChanged();
            }
        }

        private bool _controlAutomaticsC81;
        /// <summary>
        /// Базовый блок вентиляции VAV режим
        /// </summary>
        public bool ControlAutomaticsC81
        {
            get => _controlAutomaticsC81;
            set 
            {
                _controlAutomaticsC81 = value;
                RaisePropertyChanged();
            }
        }

        private bool _isEnabledSystemControllerC62;

        /// <summary>
        /// The IsEnabled flags are rewritten by SelectionChanged each time SelectedAhu is assigned:
        /// all go false first, then the group matching the selected code goes true.
        /// </summary>
        public bool IsEnabledSystemControllerC62
        {
            get => _isEnabledSystemControllerC62;
            set
            {
                _isEnabledSystemControllerC62 = value;
                RaisePropertyChanged();
            }
        }

        private bool _isEnabledSystemControllerC61;

        public bool IsEnabledSystemControllerC61
        {
            get => _isEnabledSystemControllerC61;
            set
            {
                _isEnabledSystemControllerC61 = value;
                RaisePropertyChanged();
            }
        }

        private bool _isEnabledSystemControllerC51;

        public bool IsEnabledSystemControllerC51
        {
            get => _isEnabledSystemControllerC51;
            set
            {
                _isEnabledSystemControllerC51 = value;
                RaisePropertyChanged();
            }
        }

        private bool _isEnabledSystemControllerC41;

        public bool IsEnabledSystemControllerC41
        {
            get => _isEnabledSystemControllerC41;
            set
            {
                _isEnabledSystemControllerC41 = value;
                RaisePropertyChanged();
            }
        }

        private bool _isEnabledSystemControllerC31;

        public bool IsEnabledSystemControllerC31
        {
            get => _isEnabledSystemControllerC31;
            set
            {
                _isEnabledSystemControllerC31 = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the property setters here pass
        /// no argument.
        /// </summary>
        private void RaisePropertyChanged([CallerMemberName] string caller = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }

        /// <summary>
        /// Автоматика моделей AHU
        /// </summary>
        public void ControlAutomatics()
        {
            // Each flag is tested independently with Any, so one code can raise several flags,
            // unlike the else-if chain in FindSystemControllers; every unit must have a non-null
            // AhuCode or Contains throws.
            ControlAutomaticsC31 =
                GoodAhusSmallList.Any(ahu => ahu.AhuCode.Contains("-C3"));

            ControlAutomaticsC41 =
                GoodAhusSmallList.Any(ahu => ahu.AhuCode.Contains("-C4-"));

            ControlAutomaticsC51 =
                GoodAhusSmallList.Any(ahu => ahu.AhuCode.Contains("-C5"));

            ControlAutomaticsC61 =
                GoodAhusSmallList.Any(ahu => ahu.AhuCode.Contains("-C6-"));
            // The plain C6 and the C6M codes both count as the C61 block; the bitwise OR combines
            // the two already computed results.
            ControlAutomaticsC61 = ControlAutomaticsC61 |
                                   GoodAhusSmallList.Any(ahu =>
                                       ahu.AhuCode.Contains("-C6M-"));

            ControlAutomaticsC81 =
                GoodAhusSmallList.Any(ahu => ahu.AhuCode.Contains("-C8-"));
        }

        /// <summary>
        /// Автоматика AHU 
        /// </summary>
        public void FindSystemControllers()
        {
            // Clearing first makes the flags describe only the current list; the loop below can
            // only set flags true, never false.
            ResetSystemControllers();

            // Per unit the first matching marker wins, in the order C3, C4, C5, C6 or C6M, C8, and
            // C8 codes raise the C6 flag. Across the list the flags accumulate: a list with
            // "A-C4-1" and "B-C3" ends with C3, C4 and Panel true, while C3 alone leaves Panel
            // false.
            for (int c = 0; c < GoodAhusSmallList.Count; c++)
            {
                // контроллер расширения
                if (GoodAhusSmallList[c].AhuCode.Contains("-C3")) { SystemControllerC3 = true; }
                // базовый и расширенный блок, доп.функции
                else if (GoodAhusSmallList[c].AhuCode.Contains("-C4-")) { SystemControllerC4 = true; SystemControllerPanel = true; }
                // шкаф приточной и вытяжной вентиляции, смежника, с блоком комфорта и доп.функциями 
                else if (GoodAhusSmallList[c].AhuCode.Contains("-C5")) { SystemControllerC5 = true; SystemControllerPanel = true; }
                // базовый
                else if (GoodAhusSmallList[c].AhuCode.Contains("-C6-") ||
                         GoodAhusSmallList[c].AhuCode.Contains("-C6M-")) { SystemControllerC6 = true; SystemControllerPanel = true; }
                // контроллер Litium
                else if (GoodAhusSmallList[c].AhuCode.Contains("-C8-")) { SystemControllerC6 = true; SystemControllerPanel = true; }
            }
        }

        /// <summary>
        /// Runs after every assignment to SelectedAhu, including null, so stale enable flags from
        /// the previous unit never survive.
        /// </summary>
        private void SelectionChanged()
        {
            // много AHU, можно выбрать любой
            IsEnabledSystemControllerC62 = false;
            IsEnabledSystemControllerC61 = false;
            IsEnabledSystemControllerC51 = false;
            IsEnabledSystemControllerC41 = false;
            IsEnabledSystemControllerC31 = false;

            // A null or empty code leaves all enable flags false and leaves every check box as it
            // was.
            if (!string.IsNullOrEmpty(SelectedAhu?.AhuCode))
            {
                // выбрали здания c Litium
                if (SelectedAhu.AhuCode.Contains("-C8"))
                {
                    // "-C8" is tested before "-C6-" and without a trailing dash. This branch and
                    // the C6 one enable both C61 and C62 but leave their checked states untouched,
                    // so the user keeps whichever of the two was chosen.
                    IsEnabledSystemControllerC62 = true;
                    IsEnabledSystemControllerC61 = true;

                    // Unchecking the blocks of other controller families keeps the checked set
                    // consistent with the enabled one.
                    IsCheckedControllerC51 = false;
                    IsCheckedControllerC41 = false;
                    IsCheckedControllerC31 = false;
                }
                // выбрали здания 
                else if (SelectedAhu.AhuCode.Contains("-C6-") || SelectedAhu.AhuCode.Contains("-C6M-"))
                {
                    IsEnabledSystemControllerC62 = true;
                    IsEnabledSystemControllerC61 = true;

                    IsCheckedControllerC51 = false;
                    IsCheckedControllerC41 = false;
                    IsCheckedControllerC31 = false;
                }
                // выбрали шкаф приточной и вытяжной вентиляции, смежника, с блоком комфорта и доп.функциями 
                else if (SelectedAhu.AhuCode.Contains("-C5"))
                {
                    // From here down each branch enables one block and unchecks every other block,
                    // including both C6 variants.
                    IsEnabledSystemControllerC51 = true;

                    IsCheckedControllerC61 = false;
                    IsCheckedControllerC62 = false;
                    IsCheckedControllerC41 = false;
                    IsCheckedControllerC31 = false;
                }
                // выбрали базовый и расширенный блок, доп.функциями 
                else if (SelectedAhu.AhuCode.Contains("-C4-"))
                {
                    IsEnabledSystemControllerC41 = true;

                    IsCheckedControllerC61 = false;
                    IsCheckedControllerC62 = false;
                    IsCheckedControllerC51 = false;
                    IsCheckedControllerC31 = false;
                }
                // выбрали контроллер расширения
                else if (SelectedAhu.AhuCode.Contains("-C3"))
                {
                    // "-C3" comes last here but first in FindSystemControllers, so a code holding
                    // several markers can be classified differently by the two methods.
                    IsEnabledSystemControllerC31 = true;

                    IsCheckedControllerC61 = false;
                    IsCheckedControllerC62 = false;
                    IsCheckedControllerC51 = false;
                    IsCheckedControllerC41 = false;
                }
                else
                {
                    // Reached when the code has none of the markers; only a console message is
                    // written and all enable flags stay false.
                    Console.WriteLine("Could not find any item containing C6, C5, C4 or C3 panels");
                }
            }
        }

        private void ResetSystemControllers()
        {
            SystemControllerC3 = false;
            SystemControllerC4 = false;
            SystemControllerC5 = false;
            SystemControllerC6 = false;
            SystemControllerPanel = false;

            // Any throws when the list is null, which is why GoodAhusSmallList must be assigned an
            // empty list rather than null.
            SystemList = GoodAhusSmallList.Any();
        }

        #region Calculation Plot
        private bool _isCalculating;
        public bool IsCalculating
        {
            get => _isCalculating;
            set
            {
                _isCalculating = value;
                OnPropertyChanged(nameof(IsCalculating));
            }
        }

        private PlotModel _ahuPlotModel;
        /// <summary>
        /// Series layout relied on by index elsewhere: 0 is the supply target point, 1 the exhaust
        /// target point, 2 the max curve, 3 the min curve, 4 the shaded working area; Axes[0] is X
        /// and Axes[1] is Y.
        /// </summary>
        public PlotModel AhuPlotModel
        {
            get => _ahuPlotModel;
            set
            {
                _ahuPlotModel = value;
                OnPropertyChanged(nameof(AhuPlotModel));
            }
        }

        /// <summary>
        /// Plot initialisation
        /// </summary>
        public AhuListViewModel()
        {
            // Building the chart here reads MainParametersView.dataContext, so that static context
            // must be set before this view model is constructed.
            SetUpAhuPlotModel();
        }

        /// <summary>
        /// Moves the single point of one target series along one axis. seriesNo must be 0 or 1, the
        /// only scatter series; another index makes the as cast yield null and the access throw.
        /// </summary>
        internal void LoadAeroData(int seriesNo, char xOrY, double value)
        {
            switch (xOrY)
            {
                // ScatterPoint has read-only coordinates, so a new point is built that keeps the
                // other coordinate from the existing point.
                case 'x':
                    (AhuPlotModel.Series[seriesNo] as ScatterSeries).Points[0] =
                        new ScatterPoint(value,
                            (AhuPlotModel.Series[seriesNo] as ScatterSeries).Points[0].Y);
                    break;

                case 'y':
                    (AhuPlotModel.Series[seriesNo] as ScatterSeries).Points[0] =
                        new ScatterPoint((AhuPlotModel.Series[seriesNo] as ScatterSeries).Points[0].X, value);
                    break;
                // Any character other than 'x' or 'y' leaves the point unchanged, though the chart
                // is still redrawn.
                default:
                    break;
            }

            // Passing true makes OxyPlot re-read the series data, not just repaint.
            AhuPlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Обновление графика AHU в зависимости от путей КВ и ОТК
        /// </summary>
        /// <param name="isOtk">проверка активированного пути OTК</param>
        public void UpdateAhuPlot(bool isOtk)
        {
            // флажок скрытия / отображения точки пересечения линий
            (AhuPlotModel.Series[1] as ScatterSeries).IsVisible = !isOtk;

            (AhuPlotModel.Series[2] as LineSeries).Points.Clear();
            (AhuPlotModel.Series[3] as LineSeries).Points.Clear();
            (AhuPlotModel.Series[4] as AreaSeries).Points.Clear();
            (AhuPlotModel.Series[4] as AreaSeries).Points2.Clear();

            // The earlier lines hide the exhaust point when isOtk is true and empty series 2 to 4,
            // so points never pile up across selections. SelectedAhu must be non-null and both
            // curve arrays non-null, since they are enumerated directly below.
            AhuPlotModel.Axes[0].Maximum = GetPlotXMaximum(SelectedAhu.MaxCurvePoints);
            // The Y limit is derived from the first max-curve point and capped by the unit's
            // MaxPlotPressure.
            AhuPlotModel.Axes[1].Maximum = GetPlotYMaximum(SelectedAhu.MaxCurvePoints, SelectedAhu.MaxPlotPressure);

            foreach (var pt in SelectedAhu.MaxCurvePoints)
            {
                (AhuPlotModel.Series[2] as LineSeries).Points.Add(new DataPoint(pt.X, pt.Y));
            }

            foreach (var pt in SelectedAhu.MinCurvePoints)
            {
                (AhuPlotModel.Series[3] as LineSeries).Points.Add(new DataPoint(pt.X, pt.Y));
            }

            // The area fills between Points (bottom edge) and Points2 (top edge) of series 4,
            // built by the two helpers below.
            foreach (var pt in GetAreaBottomCurvePoints(SelectedAhu.MinCurvePoints, SelectedAhu.MaxCurvePoints))
            {
                (AhuPlotModel.Series[4] as AreaSeries).Points.Add(new DataPoint(pt.X, pt.Y));
            }

            foreach (var pt in GetAreaTopCurvePoints(SelectedAhu.MinCurvePoints, SelectedAhu.MaxCurvePoints))
            {
                (AhuPlotModel.Series[4] as AreaSeries).Points2.Add(new DataPoint(pt.X, pt.Y));
            }

            AhuPlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// True when there are at least two points and some later point has a different X from the
        /// first. Points [(300,0),(300,250)] form a vertical line and give false;
        /// [(300,0),(350,200)] give true.
        /// </summary>
        private static bool HasPolynomialMinCurve(AhuPlotPoint[] minCurvePoints)
        {
            return minCurvePoints != null
                && minCurvePoints.Length > 1
                && minCurvePoints.Skip(1).Any(point => point.X != minCurvePoints[0].X);
        }

        /// <summary>
        /// Drops a point only when its X equals the X of the last point kept, so X values 100, 100,
        /// 200, 100 yield 100, 200, 100; duplicates that are not adjacent are kept.
        /// </summary>
        private static IEnumerable<AhuPlotPoint> GetUniqueMaxCurvePoints(AhuPlotPoint[] maxCurvePoints)
        {
            if (maxCurvePoints == null || maxCurvePoints.Length == 0)
            {
                yield break;
            }

            // A separate flag is used because any starting value for previousX, zero included,
            // could match a real first X and wrongly drop the first point.
            var hasPreviousPoint = false;
            var previousX = 0.0;

            foreach (var point in maxCurvePoints)
            {
                if (hasPreviousPoint && point.X == previousX)
                {
                    continue;
                }

                yield return point;

                previousX = point.X;
                hasPreviousPoint = true;
            }
        }

        /// <summary>
        /// Bottom edge of the working area. With a real min curve it is that curve; with a vertical
        /// min line it runs along Y = 0 from the line's X to the end of the max curve.
        /// </summary>
        private static IEnumerable<AhuPlotPoint> GetAreaBottomCurvePoints(AhuPlotPoint[] minCurvePoints, AhuPlotPoint[] maxCurvePoints)
        {
            if (HasPolynomialMinCurve(minCurvePoints))
            {
                foreach (var point in minCurvePoints)
                {
                    yield return point;
                }

                yield break;
            }

            // Null or empty min curve gives no bottom edge, so nothing is shaded.
            if (minCurvePoints == null || minCurvePoints.Length == 0)
            {
                yield break;
            }

            var minCurveStartX = minCurvePoints[0].X;

            // Example: min line at X = 300 and max curve X values 200, 400, 600 give a bottom edge
            // (300,0), (400,0), (600,0).
            yield return new AhuPlotPoint(minCurveStartX, 0);

            // Only max-curve points at or right of the vertical line are used, so the bottom edge
            // covers the same X range as the top edge built below.
            foreach (var point in GetUniqueMaxCurvePoints(maxCurvePoints).Where(point => point.X >= minCurveStartX))
            {
                yield return new AhuPlotPoint(point.X, 0);
            }
        }

        /// <summary>
        /// Top edge of the working area: the de-duplicated max curve, trimmed to start at the
        /// vertical min line when the min curve is not polynomial.
        /// </summary>
        private static IEnumerable<AhuPlotPoint> GetAreaTopCurvePoints(AhuPlotPoint[] minCurvePoints, AhuPlotPoint[] maxCurvePoints)
        {
            if (HasPolynomialMinCurve(minCurvePoints))
            {
                foreach (var point in GetUniqueMaxCurvePoints(maxCurvePoints))
                {
                    yield return point;
                }

                yield break;
            }

            if (minCurvePoints == null || minCurvePoints.Length == 0)
            {
                yield break;
            }

            var minCurveStartX = minCurvePoints[0].X;

            // For a vertical min line the second point is taken as its upper end, so with
            // [(300,0),(300,250)] the top edge starts at (300,250) and then follows the max curve
            // from X = 300.
            if (minCurvePoints.Length > 1)
            {
                yield return minCurvePoints[1];
            }

            foreach (var point in GetUniqueMaxCurvePoints(maxCurvePoints).Where(point => point.X >= minCurveStartX))
            {
                yield return point;
            }
        }

        /// <summary>
        /// Returns the next multiple of 100 strictly above the largest X, so the curve never
        /// touches the right edge: 1234 gives 1300, and 1200 also gives 1300 because the second
        /// rounding adds 100 first.
        /// </summary>
        private static double GetPlotXMaximum(AhuPlotPoint[] maxCurvePoints)
        {
            if (maxCurvePoints == null || maxCurvePoints.Length == 0)
            {
                return 0;
            }

            var maxX = maxCurvePoints.Max(point => point.X);

            // Zero or negative X values produce 0, the same as an empty curve.
            if (maxX <= 0)
            {
                return 0;
            }

            var roundedMax = Math.Ceiling(maxX / 100) * 100;

            if (roundedMax == maxX)
            {
                roundedMax = Math.Ceiling((maxX + 100) / 100) * 100;
            }

            return roundedMax;
        }

        /// <summary>
        /// Rounds the first max-curve point's Y up to a multiple of 50 and caps it at
        /// maxPlotPressure: Y = 437 gives 450, and with maxPlotPressure = 400 the result is 400.
        /// </summary>
        private static double GetPlotYMaximum(AhuPlotPoint[] maxCurvePoints, int maxPlotPressure)
        {
            if (maxCurvePoints == null || maxCurvePoints.Length == 0)
            {
                return 0;
            }

            return Math.Min(Math.Ceiling(maxCurvePoints[0].Y / 50d) * 50d, maxPlotPressure);
        }

        /// <summary>
        /// Установка и запись ссылок и точек пересечения
        /// </summary>
        private void SetUpAhuPlotModel()
        {
            // Creates the whole model once; UpdateAhuPlot and LoadAeroData only change points and
            // limits of the objects added here.
            AhuPlotModel = new PlotModel
            {
                Background = OxyColors.Transparent,
                IsLegendVisible = false
            };

            // Both axes start at zero and have pan and zoom turned off, so the limits set in
            // UpdateAhuPlot are what the user sees.
            var xAxis = new LinearAxis
            {
                Position = AxisPosition.Bottom,
                MajorGridlineStyle = LineStyle.Solid,
                TickStyle = OxyPlot.Axes.TickStyle.Inside,
                MinorTickSize = 0,
                IsPanEnabled = false,
                IsZoomEnabled = false,
                Minimum = 0,
                AxisTitleDistance = 10,
                TitlePosition = 0.87
            };

            AhuPlotModel.Axes.Add(xAxis);

            // The Y axis keeps a fixed major step of 100, regardless of the 50-step rounding of
            // its maximum.
            var yAxis = new LinearAxis
            {
                Position = AxisPosition.Left,
                MajorGridlineStyle = LineStyle.Solid,
                TickStyle = OxyPlot.Axes.TickStyle.Inside,
                MinorTickSize = 0,
                IsPanEnabled = false,
                IsZoomEnabled = false,
                Minimum = 0,
                AxisTitleDistance = 10,
                TitlePosition = 0.7,
                MajorStep = 100
            };

            AhuPlotModel.Axes.Add(yAxis);

            // Колечество точек с соответствующими цветами
            var scatterMarkerColors = new List<OxyColor>
            {
                OxyColor.FromRgb(0, 153, 79),
                OxyColor.FromRgb(255, 241, 0),
                OxyColor.FromRgb(0, 173, 238),
                OxyColor.FromRgb(95, 52, 1)
            };

            // Adds exactly two scatter series, coloured with the first two list entries; the order
            // of adds fixes the indices used by LoadAeroData and UpdateAhuPlot.
            for (byte i = 0; i < 2; i++)
            {
                // Each scatter series receives exactly one point below, which LoadAeroData later
                // replaces in place at index 0.
                AhuPlotModel.Series.Add(item: new ScatterSeries
                {
                    MarkerType = MarkerType.Circle,
                    MarkerSize = 7,

                    MarkerFill = scatterMarkerColors[i],
                });
            }

            // цель, точка соответствия значение
            (AhuPlotModel.Series[0] as ScatterSeries).Points.Add(new ScatterPoint(
                MainParametersView.dataContext.SummerSupplyFlow,
                MainParametersView.dataContext.SummerSupplyPress + MainParametersView.dataContext.SummerOutdoorPress));

            (AhuPlotModel.Series[1] as ScatterSeries).Points.Add(new ScatterPoint(
                MainParametersView.dataContext.SummerExhaustFlow,
                MainParametersView.dataContext.SummerExhaustPress +
                MainParametersView.dataContext.SummerExtractPress));

            // Series 2 draws the max curve; the tracker format shows the series title and both
            // coordinates to one decimal place.
            AhuPlotModel.Series.Add(new LineSeries());
            (AhuPlotModel.Series[2] as LineSeries).Color = OxyColor.FromArgb(255, 138, 184, 53);
            (AhuPlotModel.Series[2] as LineSeries).TrackerFormatString = "{0}\n{1}: {2:0.0}\n{3}: {4:0.0}";

            // Series 3 draws the min curve in red.
            AhuPlotModel.Series.Add(new LineSeries());
            (AhuPlotModel.Series[3] as LineSeries).Color = OxyColors.Red;
            (AhuPlotModel.Series[3] as LineSeries).TrackerFormatString = "{0}\n{1}: {2:0.0}\n{3}: {4:0.0}";

            // Series 4 shades the working area with a faint translucent grey and no visible
            // outline or markers.
            AhuPlotModel.Series.Add(new AreaSeries
            {
                Fill = OxyColor.FromArgb(30, 50, 50, 50),
                Color = OxyColors.Transparent,
                MarkerFill = OxyColors.Transparent,
                StrokeThickness = 0,
                TrackerFormatString = "{0}\n{1}: {2:0.0}\n{3}: {4:0.0}"
            });
        }
        #endregion

        #region INPC

        /// <summary>
        /// Raised by both OnPropertyChanged and RaisePropertyChanged, which behave the same.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Several setters pass nameof explicitly, though CallerMemberName would supply the same
        /// name.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
