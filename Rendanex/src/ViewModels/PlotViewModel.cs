/*
 * Builds two OxyPlot charts. The airflow chart plots flow against pressure and has one draggable
 * point each for supply and exhaust. The second chart has humidity ratio across the top and
 * temperature down the side, carries four draggable points for winter and summer outdoor and room
 * air, and is overlaid with fixed gray reference lines. The constructor creates both models and
 * then adds legends, axes, point series and reference lines, in an order that fixes every series
 * index the other methods rely on. Dragging runs through three mouse handlers that share one drag
 * flag and write cursor positions into MainParametersView.dataContext, converted with CoolProp's
 * humid-air function for the second chart. The Load methods work the other way: they place points
 * from given values and resize the airflow axes.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Rendanex.Views;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Legends;

namespace Rendanex.ViewModels
{
    /// <summary>
    /// Exposes the two plot models as properties that raise PropertyChanged, so a view bound to
    /// them is notified when a model object is replaced.
    /// </summary>
    public class PlotViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backs AeroModel. Its Series[0] is supply and Series[1] is exhaust. Axes[0] is the bottom
        /// m³/h axis, Axes[1] the top m³/s axis and Axes[2] the left Pa axis. The Load methods and
        /// the mouse handlers reach these only by position.
        /// </summary>
        private PlotModel _aeroModel;
        /// <summary>
        /// Backs MeteoModel. Series 0 to 3 are the draggable point series in the order of
        /// _meteoTitles, and series 4 to 53 are reference LineSeries. LoadMeteoData redraws through
        /// this field directly, which refers to the same object as MeteoModel.
        /// </summary>
        private PlotModel _meteoModel;
        /// <summary>
        /// The setter has no equality check, so assigning the model that is already stored still
        /// raises PropertyChanged.
        /// </summary>
        public PlotModel AeroModel
        {
            get
            {
                return _aeroModel;
            }
            set
            {
                _aeroModel = value;
                // The string must match the property name exactly, because listeners compare on
                // it; renaming the property without changing this string stops the notification
                // from reaching bindings.
                OnPropertyChanged("AeroModel");
            }
        }

        /// <summary>
        /// Works the same way as AeroModel: it stores the value and then notifies under the name
        /// "MeteoModel".
        /// </summary>
        public PlotModel MeteoModel
        {
            get
            {
                return _meteoModel;
            }
            set
            {
                _meteoModel = value;
                OnPropertyChanged("MeteoModel");
            }
        }

        /// <summary>
        /// Drag flag shared by both charts and all of their point series, so only one drag can be
        /// active at a time. -1 means no drag. Series_MouseDown stores the index of the grabbed
        /// point, Series_MouseMove acts only while the value is 0 or more, and Series_MouseUp
        /// resets it to -1.
        /// </summary>
        private int _indexOfPointToMove = -1;
        /// <summary>
        /// Position in this array is the series index in AeroModel: Supply is 0 and Exhaust is 1.
        /// Series_MouseMove finds a series by comparing titles, so these strings must stay distinct
        /// from each other.
        /// </summary>
        private readonly string[] _aeroTitles = new string[2] { "Supply", "Exhaust" };
        /// <summary>
        /// Position here is the series index in MeteoModel, from 0 to 3, and it is the seriesNo
        /// value that LoadMeteoData and Series_MouseMove use. The titles double as lookup keys, so
        /// they must stay unique within the chart.
        /// </summary>
        private readonly string[] _meteoTitles = new string[4] { "Winter outdoor", "Winter room", "Summer outdoor", "Summer room" };

        /// <summary>
        /// Both models are created before any setup, because SetUpModel writes to them through the
        /// properties.
        /// </summary>
        public PlotViewModel()
        {
            // The setter raises PropertyChanged here, but during construction no handler can be
            // subscribed yet, so OnPropertyChanged finds null and does nothing.
            this.AeroModel = new PlotModel();
            this.MeteoModel = new PlotModel();

            // Needs both models to exist, because it starts by adding legends to each of them.
            this.SetUpModel();
        }

        /// <summary>
        /// Configures both charts in a fixed order: legends, axes, point series, then reference
        /// lines. The axes must be added in this order because later code reads AeroModel.Axes by
        /// index. The point series must come before SetPsychrometrics so that they take indices 0
        /// to 3.
        /// </summary>
        private void SetUpModel()
        {
            // The following lines set properties of the models' legends.
            this.AeroModel.Legends.Add(new Legend());
            // Each model gets exactly one legend, which the following lines reach as Legends[0].
            this.MeteoModel.Legends.Add(new Legend());
            this.AeroModel.Legends[0].LegendOrientation = LegendOrientation.Vertical;
            this.AeroModel.Legends[0].LegendPlacement = LegendPlacement.Inside;
            this.AeroModel.Legends[0].LegendPosition = LegendPosition.LeftBottom;
            // The airflow legend gets a solid white background with no border, so it covers the
            // gridlines behind it in the lower left corner.
            this.AeroModel.Legends[0].LegendBackground = OxyColors.White;
            this.AeroModel.Legends[0].LegendBorderThickness = 0;

            this.MeteoModel.Legends[0].LegendOrientation = LegendOrientation.Vertical;
            this.MeteoModel.Legends[0].LegendPlacement = LegendPlacement.Inside;
            this.MeteoModel.Legends[0].LegendPosition = LegendPosition.BottomRight;
            // Alpha 200 out of 255 keeps the legend mostly white while the gray reference lines
            // still show faintly through it.
            this.MeteoModel.Legends[0].LegendBackground = OxyColor.FromAColor(200, OxyColors.White);
            this.MeteoModel.Legends[0].LegendBorderThickness = 0;

            // Add linear axes with the following properties
            LinearAxis x1 = new LinearAxis()
            {
                Position = AxisPosition.Bottom,
                MajorGridlineStyle = LineStyle.Solid,
                TickStyle = TickStyle.Inside,
                MinorTickSize = 0,
                IsPanEnabled = false,
                IsZoomEnabled = false,
                Minimum = 0,
                Title = "Air flowrate",
                Unit = "m³/h"
            };
            // Added first, so this is Axes[0]. LoadAeroData sets its Maximum by rounding the
            // largest flow up to a multiple of 100.
            this.AeroModel.Axes.Add(x1);

            // The top axis gets no Maximum here. LoadAeroData sets it to the bottom maximum
            // divided by 3600, so both scales start at 0 and meet at the same right edge. For
            // example, 3600 m³/h at the bottom lines up with 1 m³/s at the top.
            LinearAxis x2 = new LinearAxis()
            {
                Position = AxisPosition.Top,
                TickStyle = TickStyle.Inside,
                MajorTickSize = 0,
                MinorTickSize = 0,
                IsPanEnabled = false,
                IsZoomEnabled = false,
                Minimum = 0,
                Title = "Air flowrate",
                Unit = "m³/s"
            };
            // Added second, so this is Axes[1].
            this.AeroModel.Axes.Add(x2);

            // Only the minimum is fixed here. LoadAeroData later sets the maximum by rounding the
            // largest pressure sum up to a multiple of 50.
            LinearAxis y1 = new LinearAxis()
            {
                Position = AxisPosition.Left,
                MajorGridlineStyle = LineStyle.Solid,
                TickStyle = TickStyle.Inside,
                MinorTickSize = 0,
                IsPanEnabled = false,
                IsZoomEnabled = false,
                Minimum = 0,
                Title = "Pressure",
                Unit = "Pa"
            };
            // Added third, so this is Axes[2].
            this.AeroModel.Axes.Add(y1);

            // A bottom axis hidden by a transparent title and labels and zero-size ticks. It spans
            // 0 to 20 like the keyed top axis, so any given x value falls at the same horizontal
            // position whichever of the two horizontal axes a series is drawn against.
            LinearAxis x3 = new LinearAxis()
            {
                Position = AxisPosition.Bottom,
                TickStyle = TickStyle.Inside,
                MajorTickSize = 0,
                MinorTickSize = 0,
                IsPanEnabled = false,
                IsZoomEnabled = false,
                Minimum = 0,
                Maximum = 20,
                Title = "",
                TitleColor = OxyColors.Transparent,
                TextColor = OxyColors.Transparent //Hide labels
            }; this.MeteoModel.Axes.Add(x3);

            // The top axis has Key "mx2", and every reference line binds to it through XAxisKey.
            // MajorStep 1 puts a label at each whole g/kg from 0 to 20.
            LinearAxis x4 = new LinearAxis()
            {
                Position = AxisPosition.Top,
                TickStyle = TickStyle.Inside,
                MajorTickSize = 0,
                MinorTickSize = 0,
                IsPanEnabled = false,
                IsZoomEnabled = false,
                Minimum = 0,
                Maximum = 20,
                MajorStep = 1,
                Title = "Humidity ratio",
                Unit = "g/kg",
                Key = "mx2"
            };
            // With both horizontal axes fixed at 0 to 20 and pan and zoom off, the chart's
            // horizontal scale never changes when points move.
            this.MeteoModel.Axes.Add(x4);

            // The left axis is fixed at -30 to 50, so the reference lines and the points share one
            // constant vertical scale.
            LinearAxis y2 = new LinearAxis()
            {
                Position = AxisPosition.Left,
                TickStyle = TickStyle.Inside,
                MajorTickSize = 0,
                MinorTickSize = 0,
                IsPanEnabled = false,
                IsZoomEnabled = false,
                Minimum = -30,
                Maximum = 50,
                Title = "Temperature",
                Unit = "°C"
            };
            // After this, MeteoModel holds three axes: the hidden bottom axis, the keyed top axis
            // and the left axis.
            this.MeteoModel.Axes.Add(y2);

            // Add series
            for (int i = 0; i < 2; i++)
            {
                // Each point series is created with no points. Because these are the first series
                // added, the index i reaches the series just added, which lets the next lines set
                // its title and handlers.
                this.AeroModel.Series.Add(new ScatterSeries() { MarkerType = MarkerType.Circle, MarkerSize = 6 });
                this.AeroModel.Series[i].Title = _aeroTitles[i];
                // Every draggable series subscribes to all three handlers. The handlers work out
                // which chart and which series sent the event, so the same methods serve both
                // models.
                this.AeroModel.Series[i].MouseDown += this.Series_MouseDown;
                this.AeroModel.Series[i].MouseMove += this.Series_MouseMove;
                this.AeroModel.Series[i].MouseUp += this.Series_MouseUp;
            }

            // Adds four point series at indices 0 to 3 of MeteoModel, before SetPsychrometrics
            // appends reference lines starting at index 4.
            for (int i = 0; i < 4; i++)
            {
                // Uses the same marker type and size as the airflow points.
                this.MeteoModel.Series.Add(new ScatterSeries() { MarkerType = MarkerType.Circle, MarkerSize = 6 });
                this.MeteoModel.Series[i].Title = _meteoTitles[i];
                // The meteo points share the airflow chart's handlers. Series_MouseMove tells the
                // two apart by comparing the sender's PlotModel with each property.
                this.MeteoModel.Series[i].MouseDown += this.Series_MouseDown;
                this.MeteoModel.Series[i].MouseMove += this.Series_MouseMove;
                this.MeteoModel.Series[i].MouseUp += this.Series_MouseUp;
            }

            // Set up psychrometric lines:
            this.SetPsychrometrics();
        }

        /// <summary>
        /// Appends 50 fixed LineSeries to MeteoModel in four groups of 13, 7, 20 and 10. After each
        /// group, a loop styles that group by a hard-coded index range: 4–16, 17–23, 24–43 and
        /// 44–53. Adding or removing any line means shifting every later range and the loop bounds
        /// to match.
        /// </summary>
        private void SetPsychrometrics()
        {
            //Relative humidity lines:
            LineSeries lineSeries = new OxyPlot.Series.LineSeries();
            // Each line in this group is a straight two-point segment that starts at x = 0 and
            // ends at a point further right.
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, -20d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.56381914453304d, -21.4377388185593d));
            // The first series appended after the four point series, so this becomes
            // MeteoModel.Series[4].
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new OxyPlot.Series.LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, -10d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1.22935218393411d, -13.134848069032d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new OxyPlot.Series.LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, 0));
            lineSeries.Points.Add(new OxyPlot.DataPoint(2.328260024d, -5.937063062d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new OxyPlot.Series.LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, 10));
            lineSeries.Points.Add(new OxyPlot.DataPoint(3.875869968d, 0.116531582d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new OxyPlot.Series.LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, 20));
            lineSeries.Points.Add(new OxyPlot.DataPoint(5.690610743d, 5.488942605d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new OxyPlot.Series.LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, 30));
            lineSeries.Points.Add(new OxyPlot.DataPoint(7.807274582d, 10.09144982));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new OxyPlot.Series.LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, 40));
            lineSeries.Points.Add(new OxyPlot.DataPoint(10.16804076d, 14.07149607d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new OxyPlot.Series.LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, 50));
            lineSeries.Points.Add(new OxyPlot.DataPoint(12.72368202d, 17.55461085));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new OxyPlot.Series.LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, 60));
            lineSeries.Points.Add(new OxyPlot.DataPoint(15.43512823d, 20.64042301));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new OxyPlot.Series.LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, 70));
            lineSeries.Points.Add(new OxyPlot.DataPoint(18.27218076d, 23.40593906));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new OxyPlot.Series.LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, 80));
            lineSeries.Points.Add(new OxyPlot.DataPoint(21.21162763d, 25.91034955));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new OxyPlot.Series.LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, 90));
            lineSeries.Points.Add(new OxyPlot.DataPoint(24.23554664d, 28.19935607d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new OxyPlot.Series.LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, 100));
            lineSeries.Points.Add(new OxyPlot.DataPoint(27.32997204d, 30.3085713));
            // The thirteenth line of this group, at index 16, which is where the styling loop
            // below stops.
            this.MeteoModel.Series.Add(lineSeries);

            // Makes every line in the group gray, solid and 1 unit thick, and binds it to the
            // "mx2" axis. The as-cast yields null for any series that is not a LineSeries, so the
            // range must contain nothing but these lines.
            for (int i = 4; i <= 16; i++)
            {
                (this.MeteoModel.Series[i] as LineSeries).Color = OxyColors.Gray;
                (this.MeteoModel.Series[i] as LineSeries).LineStyle = LineStyle.Solid;
                (this.MeteoModel.Series[i] as LineSeries).StrokeThickness = 1;
                (this.MeteoModel.Series[i] as LineSeries).XAxisKey = "mx2";
            }

            //Wet bulb temperature lines:
            lineSeries = new LineSeries();
            // Like the previous group, each line here is two points starting at x = 0.
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, -20.1113146999369d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.637283901549025d, -20.1668023296035d));
            // This becomes Series[17], the first index in the next styling loop.
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, -10.0560271106943d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1.60620091260184d, -10.1661134226174d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, -8.39346920687524E-10d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(3.79003464571846d, -0.18983735359137d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, 10.0575447556732d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(7.66274428033635d, 9.81474365794009d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, 20.1173870427841d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(14.761163319277d, 19.9198940378704d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, 30.180313977062d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(27.3347616431167d, 30.3116803747941d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(0, 40.2471229579767d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(49.1481596679189d, 41.3696393726239d));
            // The seventh line of this group, at index 23.
            this.MeteoModel.Series.Add(lineSeries);

            // Applies the same gray style and "mx2" binding to indices 17 to 23.
            for (int i = 17; i <= 23; i++)
            {
                (this.MeteoModel.Series[i] as LineSeries).Color = OxyColors.Gray;
                (this.MeteoModel.Series[i] as LineSeries).LineStyle = LineStyle.Solid;
                (this.MeteoModel.Series[i] as LineSeries).StrokeThickness = 1;
                (this.MeteoModel.Series[i] as LineSeries).XAxisKey = "mx2";
            }

            //Specific enthalpy lines:
            lineSeries = new LineSeries();
            // The two points of each line here share one x value, so every line is vertical. The
            // lines sit at x = 1, 2, … 20, each reaching down from y = 50, the top of the left
            // axis, to its second point.
            lineSeries.Points.Add(new OxyPlot.DataPoint(1d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1d, -15.3844714100353d));
            // This becomes Series[24].
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(2d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(2d, -7.68356639152646d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(3d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(3d, -2.9756d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(4d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(4d, 0.549d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(5d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(5d, 3.6534d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(6d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(6d, 6.2478d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(7d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(7d, 8.4838d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(8d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(8d, 10.4535d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(9d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(9d, 12.2172d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(10d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(10d, 13.8166d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(11d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(11d, 15.2818d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(12d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(12d, 16.6351d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(13d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(13d, 17.8938d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(14d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(14d, 19.0713d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(15d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(15d, 20.1784d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(16d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(16d, 21.2238d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(17d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(17d, 22.2147d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(18d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(18d, 23.1572d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(19d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(19d, 24.0561d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(20d, 50d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(20d, 24.9159d));
            // The twentieth line of this group, at x = 20 and index 43, which is the right edge of
            // the 0–20 axes.
            this.MeteoModel.Series.Add(lineSeries);

            // Styles indices 24 to 43 in the same way.
            for (int i = 24; i <= 43; i++)
            {
                (this.MeteoModel.Series[i] as LineSeries).Color = OxyColors.Gray;
                (this.MeteoModel.Series[i] as LineSeries).LineStyle = LineStyle.Solid;
                (this.MeteoModel.Series[i] as LineSeries).StrokeThickness = 1;
                (this.MeteoModel.Series[i] as LineSeries).XAxisKey = "mx2";
            }

            //Specific volume lines:
            lineSeries = new LineSeries();
            // Each curve in this group has 25 points at the same x stops from 0.005 to 20. The
            // stops are closer together at small x, and OxyPlot joins them with straight segments.
            // The first few y values of each curve lie below the left axis minimum of -30, so
            // those parts fall outside the visible range.
            lineSeries.Points.Add(new OxyPlot.DataPoint(5E-03, -44.25074696d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(8E-03, -40.14150273d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.01d, -38.139182d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.02d, -31.69662518d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.05d, -22.6236804d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.1d, -15.29833325d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.2d, -7.535046701d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.5d, 3.950160551d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1d, 14.25962319d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1.5d, 20.70427678d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(2d, 25.48178743d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(3d, 32.53166771d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(4d, 37.77949721d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(5d, 42.00456831d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(7d, 48.65792228d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(9d, 53.87512521d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(11d, 58.21250393d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(13d, 61.9525873d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(14d, 63.65272699d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(15d, 65.25948504d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(16d, 66.78441147d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(17d, 68.23697141d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(18d, 69.62506174d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(19d, 70.95534173d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(20d, 72.23348059d));
            // This becomes Series[44].
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(5E-03, -50.05702727d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(8E-03, -46.15263069d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.01d, -44.25147462d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.02d, -38.14050784d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.05d, -29.55056373d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.1d, -22.62908725d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.2d, -15.30788736d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.5d, -4.955467775d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1d, 3.917510326d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1.5d, 9.835966753d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(2d, 14.21135857d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(3d, 20.64764808d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(4d, 25.42188099d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(5d, 29.25439069d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(7d, 35.26760226d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(9d, 39.962275d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(11d, 43.85048766d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(13d, 47.19174216d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(14d, 48.70685528d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(15d, 50.13657608d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(16d, 51.49146582d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(17d, 52.78019579d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(18d, 54.00999783d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(19d, 55.18696825d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(20d, 56.31629528d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(5E-03, -53.32090227d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(8E-03, -49.52916231d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.01d, -47.68356755d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.02d, -41.75457883d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.05d, -33.42904613d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.1d, -26.72814427d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.2d, -19.64785951d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.5d, -9.650334067d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1d, -1.557617156d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1.5d, 3.884737418d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(2d, 8.048541163d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(3d, 14.16279359d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(4d, 18.68908653d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(5d, 22.31646467d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(7d, 27.99592017d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(9d, 32.41890257d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(11d, 36.07406099d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(13d, 39.20879969d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(14d, 40.62821368d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(15d, 41.96647239d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(16d, 43.23359645d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(17d, 44.43783962d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(18d, 45.58608363d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(19d, 46.68412794d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(20d, 47.7369495d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(5E-03, -55.58027297d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(8E-03, -51.86544417d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.01d, -50.05780541d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.02d, -44.25291667d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.05d, -36.10746316d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.1d, -29.55656871d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.2d, -22.6399048d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.5d, -12.8830668d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1d, -4.994423747d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1.5d, -0.159818182d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(2d, 3.851896513d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(3d, 9.752190681d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(4d, 14.11400469d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(5d, 17.60545917d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(7d, 23.06393681d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(9d, 27.30727471d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(11d, 30.80843663d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(13d, 33.80679585d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(14d, 35.16310522d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(15d, 36.44102963d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(16d, 37.6502761d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(17d, 38.79882228d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(18d, 39.89331911d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(19d, 40.93937137d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(20d, 41.9417475d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(5E-03, -57.30159328d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(8E-03, -53.6447954d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.01d, -51.86576172d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.02d, -46.1544168d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.05d, -38.14455635d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.1d, -31.7064937d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.2d, -24.91278414d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.5d, -15.3365749d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1d, -7.600917259d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1.5d, -2.86365444d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(2d, 0.691687514d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(3d, 6.433702324d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(4d, 10.67393386d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(5d, 14.06499235d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(7d, 19.36038531d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(9d, 23.47122615d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(11d, 26.85888061d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(13d, 29.7567757d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(14d, 31.0665592d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(15d, 32.30003808d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(16d, 33.46664976d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(17d, 34.57419605d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(18d, 35.62911498d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(19d, 36.63688303d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(20d, 37.60214496d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(5E-03, -58.6882911d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(8E-03, -55.07788153d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.01d, -53.32170883d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.02d, -47.6850826d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.05d, -39.78345772d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.1d, -33.43538665d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.2d, -26.73966139d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.5d, -17.3072814d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1d, -9.693328307d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1.5d, -5.033447976d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(2d, -1.629857879d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(3d, 3.786010994d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(4d, 7.930584409d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(5d, 11.24265886d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(7d, 16.40987377d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(9d, 20.41660825d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(11d, 23.71511941d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(13d, 26.53412097d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(14d, 27.80739883d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(15d, 29.00599594d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(16d, 30.13915617d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(17d, 31.21449091d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(18d, 32.23834424d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(19d, 33.21606103d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(20d, 34.15221164d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(5E-03, -59.84715371d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(8E-03, -56.27526577d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.01d, -54.53807654d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.02d, -48.96346065d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.05d, -41.15159906d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.1d, -34.87811302d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.2d, -28.26356239d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.5d, -18.95023244d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1d, -11.43694258d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1.5d, -6.841036175d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(2d, -3.485484485d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(3d, 1.590596766d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(4d, 5.656737527d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(5d, 8.904105634d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(7d, 13.96629932d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(9d, 17.88779596d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(11d, 21.11331362d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(13d, 23.86774916d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(14d, 25.11114922d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(15d, 26.28119772d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(16d, 27.38697897d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(17d, 28.43597254d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(18d, 29.43441243d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(19d, 30.38755068d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(20d, 31.2998545d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(5E-03, -60.84112435d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(8E-03, -57.30209804d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.01d, -55.58109922d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.02d, -50.05935631d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.05d, -42.32399388d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.1d, -36.1140357d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.2d, -29.56858335d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.5d, -20.35654602d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1d, -12.92883744d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1.5d, -8.38729733d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(2d, -5.072566504d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(3d, -0.264812462d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(4d, 3.71985434d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(5d, 6.912622087d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(7d, 11.88624402d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(9d, 15.7358688d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(11d, 18.89987102d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(13d, 21.59987202d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(14d, 22.81809083d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(15d, 23.96407907d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(16d, 25.04678618d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(17d, 26.07358023d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(18d, 27.05060199d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(19d, 27.98302473d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(20d, 28.8752485d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(5E-03, -61.71036085d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(8E-03, -58.1999368d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.01d, -56.49302598d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.02d, -51.01728744d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.05d, -43.34845088d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.1d, -37.19371268d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.2d, -30.70829583d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.5d, -21.58420731d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1d, -14.23078701d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1.5d, -9.73641339d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(2d, -6.457093046d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(3d, -1.702398785d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(4d, 2.036060102d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(5d, 5.181749556d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(7d, 10.07902247d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(9d, 13.86671838d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(11d, 16.97771632d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(13d, 19.63082416d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(14d, 20.82734682d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(15d, 21.95261646d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(16d, 23.01544759d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(17d, 24.02311929d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(18d, 24.98169184d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(19d, 25.89627045d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(20d, 26.77119715d));
            this.MeteoModel.Series.Add(lineSeries);

            lineSeries = new LineSeries();
            lineSeries.Points.Add(new OxyPlot.DataPoint(5E-03, -62.48202768d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(8E-03, -58.99689325d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.01d, -57.30243455d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.02d, -51.86734957d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.05d, -44.25728346d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.1d, -38.15130551d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.2d, -31.71888052d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(0.5d, -22.67238818d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1d, -15.38447141d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(1.5d, -10.93168199d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(2d, -7.683566392d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(3d, -2.975636936d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(4d, 0.549016198d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(5d, 3.65342712d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(7d, 8.483783083d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(9d, 12.21719812d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(11d, 15.2817505d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(13d, 17.89377795d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(14d, 19.07129845d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(15d, 20.17840016d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(16d, 21.22382266d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(17d, 22.21474145d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(18d, 23.15715088d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(19d, 24.05609651d));
            lineSeries.Points.Add(new OxyPlot.DataPoint(20d, 24.9158694d));
            // The tenth curve of this group, at index 53, which is the last series in MeteoModel.
            this.MeteoModel.Series.Add(lineSeries);

            // Styles the last group, indices 44 to 53. This completes the 50 reference lines.
            for (int i = 44; i <= 53; i++)
            {
                (this.MeteoModel.Series[i] as LineSeries).Color = OxyColors.Gray;
                (this.MeteoModel.Series[i] as LineSeries).LineStyle = LineStyle.Solid;
                (this.MeteoModel.Series[i] as LineSeries).StrokeThickness = 1;
                (this.MeteoModel.Series[i] as LineSeries).XAxisKey = "mx2";
            }
        }

        /// <summary>
        /// Ends any drag for every mouse button: it resets the shared flag, redraws the sender's
        /// chart and marks the event handled.
        /// </summary>
        private void Series_MouseUp(object sender, OxyMouseEventArgs e)
        {
            // The handlers are attached only to ScatterSeries, so the cast finds a series whose
            // PlotModel can be redrawn.
            var s = sender as ScatterSeries;
            this._indexOfPointToMove = -1;
            // Passing true to InvalidatePlot asks OxyPlot to refresh the series data as well as
            // repaint.
            s.PlotModel.InvalidatePlot(true);
            e.Handled = true;
        }

        /// <summary>
        /// Runs only while a drag is active. It finds the sender's position in its chart, converts
        /// the cursor to axis units and writes the result into MainParametersView.dataContext. The
        /// plotted point itself is not moved in this method.
        /// </summary>
        private void Series_MouseMove(object sender, OxyMouseEventArgs e)
        {
            ScatterSeries s = (sender as ScatterSeries);
            // The stored index is used only as an on/off flag here; the point that gets written is
            // chosen by the series, not by the index.
            if (_indexOfPointToMove >= 0)
            {

                PlotModel model = s.PlotModel;
                // Stays -1 if no title matches. In that case none of the branches below apply, and
                // nothing is written.
                int seriesNo = -1;
                // Checks at most four entries. On AeroModel the sender is series 0 or 1, so the
                // loop breaks before reaching index 2, which does not exist there.
                for (int i = 0; i < 4; i++)
                {
                    // Compares titles by string equality, so the title arrays decide the resulting
                    // seriesNo.
                    if (model.Series[i].Title == s.Title)
                    {
                        seriesNo = i;
                        break;
                    }
                }

                // InverseTransform turns the screen position into data coordinates on the series'
                // own axes: flow in m³/h and pressure in Pa on the airflow chart, or humidity
                // ratio in g/kg and °C on the other.
                var x = s.InverseTransform(e.Position).X;
                var y = s.InverseTransform(e.Position).Y;

                // Chooses the branch by comparing object references with the two stored models.
                if (model == this.AeroModel)
                {
                    if (seriesNo == 0) //SUPPLY FLOW
                    {
                        // The cast truncates toward zero, so a cursor at 1249.8 m³/h sets a flow
                        // of 1249.
                        MainParametersView.dataContext.SummerSupplyFlow = ((int)x);

                        // Splits the gap between the cursor pressure and the current pressure sum
                        // equally between the two pressure terms, so their sum follows the cursor.
                        // The cast truncates toward zero. With a sum of 300 Pa and the cursor at
                        // 311 Pa, pressureDiff is 5 and the new sum is 310. An odd gap always leaves a 1
                        // Pa shortfall, and a gap under 2 Pa moves nothing.
                        int pressureDiff = (int)((y - (MainParametersView.dataContext.SummerSupplyPress + MainParametersView.dataContext.SummerOutdoorPress)) * 0.5);
                        // Both terms move by the same step, so the difference between them stays
                        // as it was while their sum follows the cursor.
                        MainParametersView.dataContext.SummerSupplyPress += pressureDiff;
                        MainParametersView.dataContext.SummerOutdoorPress += pressureDiff;
                    }
                    else if (seriesNo == 1) //EXHAUST FLOW
                    {
                        // Sets the exhaust flow from the cursor x, truncated toward zero in the
                        // same way as the supply flow.
                        MainParametersView.dataContext.SummerExhaustFlow = ((int)x);

                        // Uses the same halving as the supply branch, on the extract plus exhaust
                        // sum. With a sum of 200 Pa and the cursor at 187 Pa, the half gap is -6.5
                        // and truncates to -6, so the new sum is 188.
                        int pressureDiff = (int)((y - (MainParametersView.dataContext.SummerExtractPress + MainParametersView.dataContext.SummerExhaustPress)) * 0.5);
                        MainParametersView.dataContext.SummerExtractPress += pressureDiff;
                        MainParametersView.dataContext.SummerExhaustPress += pressureDiff;
                    }
                }
                else if (model == this.MeteoModel)
                {
                    // Treats the cursor y as °C and the cursor x as g/kg. It converts them to K
                    // and kg/kg, asks CoolProp for humid-air enthalpy at 101325 Pa and stores the
                    // result in kJ/kg. Each branch below passes 1000 * y back as J/kg together
                    // with the same humidity ratio. For example, x = 8 becomes W = 0.008.
                    y = 1E-03 * (CoolProp.HAPropsSI("H", "W", 1E-03 * x, "T", 273.15 + y, "P", 101325));

                    // seriesNo 0 to 3 follow the order of _meteoTitles; any other value writes
                    // nothing.
                    if (seriesNo == 0) //WINTER OUTDOOR
                    {
                        // CoolProp returns relative humidity as a fraction, so it is scaled to
                        // percent and rounded to one decimal with midpoints away from zero; 45.25
                        // becomes 45.3.
                        MainParametersView.dataContext.WinterOutdoorRH = Math.Round(100 * (CoolProp.HAPropsSI("R", "W", 1E-03 * x, "H", 1000 * y, "P", 101325)), 1, MidpointRounding.AwayFromZero);
                        // The temperature comes back from the same humidity ratio and enthalpy, so
                        // it returns the cursor temperature, converted from K to °C and rounded
                        // like the humidity, for example 21.25 to 21.3.
                        MainParametersView.dataContext.WinterOutdoorTemp = Math.Round((CoolProp.HAPropsSI("T", "W", 1E-03 * x, "H", 1000 * y, "P", 101325)) - 273.15, 1, MidpointRounding.AwayFromZero);
                    }
                    else if (seriesNo == 1) //WINTER ROOM
                    {
                        // The same conversion as the winter outdoor branch, written to the winter
                        // room fields.
                        MainParametersView.dataContext.WinterRoomRH = Math.Round(100 * (CoolProp.HAPropsSI("R", "W", 1E-03 * x, "H", 1000 * y, "P", 101325)), 1, MidpointRounding.AwayFromZero);
                        MainParametersView.dataContext.WinterRoomTemp = Math.Round((CoolProp.HAPropsSI("T", "W", 1E-03 * x, "H", 1000 * y, "P", 101325)) - 273.15, 1, MidpointRounding.AwayFromZero);
                    }
                    else if (seriesNo == 2) //SUMMER OUTDOOR
                    {
                        // The same conversion again, written to the summer outdoor fields.
                        MainParametersView.dataContext.SummerOutdoorRH = Math.Round(100 * (CoolProp.HAPropsSI("R", "W", 1E-03 * x, "H", 1000 * y, "P", 101325)), 1, MidpointRounding.AwayFromZero);
                        MainParametersView.dataContext.SummerOutdoorTemp = Math.Round((CoolProp.HAPropsSI("T", "W", 1E-03 * x, "H", 1000 * y, "P", 101325)) - 273.15, 1, MidpointRounding.AwayFromZero);
                    }
                    else if (seriesNo == 3) //SUMMER ROOM
                    {
                        // The same conversion again, written to the summer room fields.
                        MainParametersView.dataContext.SummerRoomRH = Math.Round(100 * (CoolProp.HAPropsSI("R", "W", 1E-03 * x, "H", 1000 * y, "P", 101325)), 1, MidpointRounding.AwayFromZero);
                        MainParametersView.dataContext.SummerRoomTemp = Math.Round((CoolProp.HAPropsSI("T", "W", 1E-03 * x, "H", 1000 * y, "P", 101325)) - 273.15, 1, MidpointRounding.AwayFromZero);
                    }
                }
            }
        }

        /// <summary>
        /// Starts a drag only for the left button and only when the click lands close to a point.
        /// Other buttons are left unhandled.
        /// </summary>
        private void Series_MouseDown(object sender, OxyMouseDownEventArgs e)
        {
            var s = sender as ScatterSeries;
            if (e.ChangedButton == OxyMouseButton.Left)
            {
                // The hit-test index is a double, so it is rounded to the nearest whole point
                // index. Math.Round uses banker's rounding by default, so 2.5 becomes 2.
                var i = (int)Math.Round(e.HitTestResult.Index);

                // Transform gives the point's screen position. Subtracting the click position
                // gives a screen vector whose Length is the distance in screen units. Only a click
                // closer than 8 units starts the drag; otherwise the flag keeps its previous
                // value.
                if ((s.Transform(s.Points[i].X, s.Points[i].Y) - e.Position).Length < 8)
                {
                    _indexOfPointToMove = i;
                }

                // The chart is redrawn and the event marked handled whether or not a point was
                // grabbed, so a left click on a series is consumed here.
                s.PlotModel.InvalidatePlot(true);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Updates one coordinate of one airflow point: seriesNo 0 is supply and 1 is exhaust. With
        /// 'x' it replaces X and keeps Y; with 'y' it replaces Y and keeps X; any other character
        /// only redraws. It replaces the series' first point and does not add one. The axis maxima
        /// come from the data context, not from value.
        /// </summary>
        internal void LoadAeroData(int seriesNo, char xOrY, double value)
        {
            if (xOrY == 'x')
            {
                (this.AeroModel.Series[seriesNo] as ScatterSeries).Points[0] = new ScatterPoint(value, (this.AeroModel.Series[seriesNo] as ScatterSeries).Points[0].Y);
                // Adds 1 before rounding up, so a flow that is already a multiple of 100 still
                // leaves room at the edge. Supply 1250 and exhaust 980 give 1251, which rounds up
                // to 1300; exactly 1200 gives 1201, which also becomes 1300.
                double flow = 1 + Math.Max(MainParametersView.dataContext.SummerSupplyFlow, MainParametersView.dataContext.SummerExhaustFlow);
                this.AeroModel.Axes[0].Maximum = Math.Ceiling(flow / 100) * 100;
                // Keeps the top m³/s axis matched to the bottom one: 1300 / 3600 is about 0.361.
                this.AeroModel.Axes[1].Maximum = this.AeroModel.Axes[0].Maximum / 3600;
            }
            else if (xOrY == 'y')
            {
                (this.AeroModel.Series[seriesNo] as ScatterSeries).Points[0] = new ScatterPoint((this.AeroModel.Series[seriesNo] as ScatterSeries).Points[0].X, value);
                // Takes the larger of the two pressure pairs: supply plus outdoor, and exhaust
                // plus extract. If the sums are 310 and 250, press is 311.
                double press = 1 + Math.Max(MainParametersView.dataContext.SummerSupplyPress + MainParametersView.dataContext.SummerOutdoorPress, MainParametersView.dataContext.SummerExhaustPress + MainParametersView.dataContext.SummerExtractPress);
                // Rounds up to the next multiple of 50, so 311 gives 350.
                this.AeroModel.Axes[2].Maximum = Math.Ceiling(press / 50) * 50;
            }

            // Redraws after either branch, and also when xOrY matches neither, in which case
            // nothing else changes.
            this.AeroModel.InvalidatePlot(true);
        } //Set aeroplot data

        /// <summary>
        /// Sets both airflow points at once from x[i] and y[i], supply first. Both arrays need at
        /// least two entries. Any extra entries are not plotted but still count toward the maxima
        /// computed below.
        /// </summary>
        internal void LoadAeroData(double[] x, double[] y)
        {
            for (int i = 0; i < 2; i++)
            {
                (this.AeroModel.Series[i] as ScatterSeries).Points[0] = new ScatterPoint(x[i], y[i]);
            }
            // Takes the largest x in the array, adds 1 and rounds up to a multiple of 100. For x =
            // {1200, 950} this gives 1201, which rounds up to 1300.
            this.AeroModel.Axes[0].Maximum = Math.Ceiling(((x.Max()) + 1) / 100) * 100;
            // Matches the top axis to the bottom one, using 3600 as the m³/h to m³/s factor.
            this.AeroModel.Axes[1].Maximum = this.AeroModel.Axes[0].Maximum / 3600;
            // Rounds the largest y plus 1 up to a multiple of 50. For y = {310, 250} this gives
            // 311, which rounds up to 350.
            this.AeroModel.Axes[2].Maximum = Math.Ceiling(((y.Max()) + 1) / 50) * 50;

            this.AeroModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Places one point on the second chart from a temperature in °C and a relative humidity in
        /// percent. seriesNo must be 0 to 3, because higher indices hold LineSeries and the as-cast
        /// would yield null.
        /// </summary>
        internal void LoadMeteoData(int seriesNo, double temp, double rh)
        {
            // CoolProp takes relative humidity as a fraction, so rh 50 is passed as 0.5. It
            // returns kg/kg, which is scaled to g/kg for the x axis. The point's y is the enthalpy
            // at zero humidity ratio for that temperature at 101325 Pa, in kJ/kg, and that number
            // is what is placed on the °C axis.
            double W = 1000 * (CoolProp.HAPropsSI("W", "T", 273.15 + temp, "R", 0.01 * rh, "P", 101325));
            (this.MeteoModel.Series[seriesNo] as ScatterSeries).Points[0] = new ScatterPoint(W, 1E-03 * (CoolProp.HAPropsSI("H", "W", 0, "T", 273.15 + temp, "P", 101325)));
            // _meteoModel is the same object as MeteoModel; passing true refreshes the series data
            // before repainting.
            this._meteoModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Raised by the two property setters with the property's name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a subclass can add its own work when a property changes.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying to a local first means an unsubscribe between the null check and the call
            // cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // Passes this as the sender, so listeners can tell which view model changed.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
