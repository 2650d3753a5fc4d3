// Stand-in for OxyPlot.Wpf's XamlExporter: writes a plot model as a loose XAML Canvas of shapes, drawn by CanvasRenderContext.
using System.IO;
using System.Windows.Controls;
using System.Windows.Markup;

namespace OxyPlot.Wpf
{
    public static class XamlExporter
    {
        /// <summary>Writes <paramref name="model"/>, laid out at <paramref name="width"/> x <paramref name="height"/>, to <paramref name="fileName"/> as a XAML Canvas.</summary>
        public static void Export(IPlotModel model, string fileName, double width, double height)
        {
            var canvas = new Canvas { Width = width, Height = height };
            CanvasRenderContext.Render(model, canvas, width, height, true);
            File.WriteAllText(fileName, XamlWriter.Save(canvas));
        }
    }
}
