// Stand-in for OxyPlot.Wpf's PlotView: shows a PlotModel, drawn by CanvasRenderContext and redrawn on InvalidatePlot or resize; no mouse interaction or tracker.
using System;
using System.Windows;
using System.Windows.Controls;

namespace OxyPlot.Wpf
{
    public class PlotView : Border, IPlotView
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(
            nameof(Model), typeof(PlotModel), typeof(PlotView), new PropertyMetadata(null, (d, e) => ((PlotView)d).OnModelChanged((PlotModel)e.OldValue)));

        private readonly Canvas _canvas = new Canvas { ClipToBounds = true };

        public PlotView()
        {
            Child = _canvas;
            SizeChanged += (sender, e) => InvalidatePlot();
        }

        public PlotModel Model
        {
            get => (PlotModel)GetValue(ModelProperty);
            set => SetValue(ModelProperty, value);
        }

        public PlotModel ActualModel => Model;

        Model IView.ActualModel => Model;

        /// <summary>
        /// This is always null here, whereas OxyPlot.Wpf supplies a default PlotController.
        /// </summary>
        public IController ActualController => null;

        public OxyRect ClientArea => new OxyRect(0, 0, ActualWidth, ActualHeight);

        /// <summary>Redraws the model; PlotModel.InvalidatePlot calls this on the view it is attached to.</summary>
        public void InvalidatePlot(bool updateData = true)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => InvalidatePlot(updateData)));
                return;
            }
            _canvas.Children.Clear();
            if (Model != null && ActualWidth > 0 && ActualHeight > 0)
            {
                CanvasRenderContext.Render(Model, _canvas, ActualWidth, ActualHeight, updateData);
            }
        }

        /// <summary>
        /// This and the next five methods are empty in this stub. In OxyPlot.Wpf they show the
        /// tracker and zoom rectangle, set the cursor and copy text to the clipboard.
        /// </summary>
        public void HideTracker()
        {
        }

        public void ShowTracker(TrackerHitResult trackerHitResult)
        {
        }

        public void HideZoomRectangle()
        {
        }

        public void ShowZoomRectangle(OxyRect rectangle)
        {
        }

        public void SetCursorType(CursorType cursorType)
        {
        }

        public void SetClipboardText(string text)
        {
        }

        private void OnModelChanged(PlotModel oldModel)
        {
            ((IPlotModel)oldModel)?.AttachPlotView(null);
            ((IPlotModel)Model)?.AttachPlotView(this);
            InvalidatePlot();
        }
    }
}
