using Core.Container;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.Views.Drawings.ShapeRenderers;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings;

/// <summary>
/// A trend line with an arrow head: the line as a beam draws it, then the head at its end.
/// </summary>
[Export(InstanceKind.Transitive, typeof(IArrowLineRenderer))]
public sealed class ArrowLineRenderer : IArrowLineRenderer
{
    private readonly IArrowRender _arrowRender;
    private readonly IBeamRenderer _beamRenderer;

    public ArrowLineRenderer(IBeamRenderer beamRenderer, IArrowRender arrowRender)
    {
        _beamRenderer = beamRenderer;
        _arrowRender = arrowRender;
    }

    public void Render(IArrowLineRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs)
    {
        if (!drawingArgs.PixelCanvas.IsVisibleOnCanvas(renderingModel.RenderingBounds))
            return;

        _beamRenderer.Render(renderingModel, drawingArgs);
        _arrowRender.Render(renderingModel.ArrowShape, drawingArgs);
    }
}
