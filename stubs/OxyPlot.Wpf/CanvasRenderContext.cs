// Part of the stand-in for OxyPlot.Wpf: draws what OxyPlot.Core renders (axes, text, series) as WPF shapes on a Canvas, for PlotView and XamlExporter.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace OxyPlot.Wpf
{
    internal class CanvasRenderContext : RenderContextBase
    {
        /// <summary>The innermost clipped canvas last; shapes are added to it.</summary>
        private readonly Stack<Canvas> _canvases = new Stack<Canvas>();

        private CanvasRenderContext(Canvas canvas)
        {
            _canvases.Push(canvas);
        }

        public override int ClipCount => _canvases.Count - 1;

        /// <summary>Replaces the children of <paramref name="canvas"/> with <paramref name="model"/> laid out at the given size.</summary>
        public static void Render(IPlotModel model, Canvas canvas, double width, double height, bool updateData)
        {
            canvas.Children.Clear();
            model.Update(updateData);
            model.Render(new CanvasRenderContext(canvas), new OxyRect(0, 0, width, height));
        }

        /// <summary>
        /// Here and in DrawPolygon, this stub ignores edgeRenderingMode and lineJoin, unlike
        /// OxyPlot.Wpf, which applies both to the shape.
        /// </summary>
        public override void DrawLine(IList<ScreenPoint> points, OxyColor stroke, double thickness, EdgeRenderingMode edgeRenderingMode, double[] dashArray, LineJoin lineJoin)
        {
            Add(new Polyline { Points = ToPoints(points) }, OxyColors.Undefined, stroke, thickness, dashArray);
        }

        public override void DrawPolygon(IList<ScreenPoint> points, OxyColor fill, OxyColor stroke, double thickness, EdgeRenderingMode edgeRenderingMode, double[] dashArray, LineJoin lineJoin)
        {
            Add(new Polygon { Points = ToPoints(points) }, fill, stroke, thickness, dashArray);
        }

        /// <summary>
        /// This stub ignores maxSize, so long text is never clipped, whereas OxyPlot.Wpf clips text
        /// to that size.
        /// </summary>
        public override void DrawText(ScreenPoint p, string text, OxyColor fill, string fontFamily, double fontSize, double fontWeight, double rotation, HorizontalAlignment halign, VerticalAlignment valign, OxySize? maxSize)
        {
            TextBlock textBlock = CreateTextBlock(text, fontFamily, fontSize, fontWeight);
            textBlock.Foreground = ToBrush(fill);
            textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            // OxyPlot's alignments are around p: Center/Middle shift by half the text's size, Right/Bottom by all of it.
            double dx = halign == HorizontalAlignment.Center ? -0.5 : halign == HorizontalAlignment.Right ? -1 : 0;
            double dy = valign == VerticalAlignment.Middle ? -0.5 : valign == VerticalAlignment.Bottom ? -1 : 0;
            var transform = new TransformGroup();
            transform.Children.Add(new TranslateTransform(dx * textBlock.DesiredSize.Width, dy * textBlock.DesiredSize.Height));
            transform.Children.Add(new RotateTransform(rotation));
            textBlock.RenderTransform = transform;
            Canvas.SetLeft(textBlock, p.X);
            Canvas.SetTop(textBlock, p.Y);
            _canvases.Peek().Children.Add(textBlock);
        }

        public override OxySize MeasureText(string text, string fontFamily, double fontSize, double fontWeight)
        {
            TextBlock textBlock = CreateTextBlock(text, fontFamily, fontSize, fontWeight);
            textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return new OxySize(textBlock.DesiredSize.Width, textBlock.DesiredSize.Height);
        }

        /// <summary>Later shapes go into a nested canvas clipped to <paramref name="clippingRectangle"/>, until PopClip.</summary>
        public override void PushClip(OxyRect clippingRectangle)
        {
            var clipped = new Canvas { Clip = new RectangleGeometry(new Rect(clippingRectangle.Left, clippingRectangle.Top, clippingRectangle.Width, clippingRectangle.Height)) };
            _canvases.Peek().Children.Add(clipped);
            _canvases.Push(clipped);
        }

        public override void PopClip()
        {
            _canvases.Pop();
        }

        private void Add(Shape shape, OxyColor fill, OxyColor stroke, double thickness, double[] dashArray)
        {
            shape.Fill = ToBrush(fill);
            shape.Stroke = ToBrush(stroke);
            shape.StrokeThickness = thickness;
            if (dashArray != null)
            {
                shape.StrokeDashArray = new DoubleCollection(dashArray);
            }
            _canvases.Peek().Children.Add(shape);
        }

        private static TextBlock CreateTextBlock(string text, string fontFamily, double fontSize, double fontWeight) => new TextBlock
        {
            Text = text,
            FontFamily = new FontFamily(fontFamily ?? "Segoe UI"),
            FontSize = fontSize,
            FontWeight = FontWeight.FromOpenTypeWeight((int)fontWeight)
        };

        private static PointCollection ToPoints(IList<ScreenPoint> points) => new PointCollection(points.Select(point => new Point(point.X, point.Y)));

        private static Brush ToBrush(OxyColor color) => color.IsVisible() ? new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B)) : null;
    }
}
