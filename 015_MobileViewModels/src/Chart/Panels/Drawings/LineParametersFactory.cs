using Core.Container;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Panels.Drawings;

/// <summary>
/// A drawing's lines use its colour, width, dash and opacity; a level has its own colour, width
/// and dash and is drawn opaque.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(ILineParametersFactory))]
public sealed class LineParametersFactory : ILineParametersFactory
{
    public LineParameters CreateFromDrawing(IUIThreadDrawing drawing) =>
        new(drawing.Argb, drawing.LineWidth, drawing.LineDash, drawing.OpacityPercent);

    public LineParameters CreateFromDrawingLevel(UIThreadDrawingLevel drawingLevel) =>
        new(drawingLevel.Argb, drawingLevel.LineWidth, drawingLevel.LineDash);
}
