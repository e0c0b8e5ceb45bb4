using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Panels.Drawings;

/// <summary>
/// How the lines of a drawing, or of one of its levels, are drawn.
/// </summary>
public interface ILineParametersFactory
{
    LineParameters CreateFromDrawing(IUIThreadDrawing drawing);

    LineParameters CreateFromDrawingLevel(UIThreadDrawingLevel drawingLevel);
}
