using Mobile.ViewModels.Chart.Colors;
using Mobile.Views.Canvas;

namespace Mobile.Views.Drawings;

/// <summary>
/// What one pass of drawing rendering needs: the canvas to draw on and the chart colours.
/// Renderers take it by `in`, so the struct is not copied on each call.
/// </summary>
public readonly struct DrawingsRendererArgs
{
    public DrawingsRendererArgs(IPixelCanvas pixelCanvas, IChartColorConfiguration chartColorConfiguration)
    {
        PixelCanvas = pixelCanvas;
        ChartColorConfiguration = chartColorConfiguration;
    }

    public IPixelCanvas PixelCanvas { get; }

    public IChartColorConfiguration ChartColorConfiguration { get; }
}
