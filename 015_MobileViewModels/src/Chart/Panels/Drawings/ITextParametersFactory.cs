/*
 * Builds the TextParameters used to render one UI-thread text drawing.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Panels.Drawings;

public interface ITextParametersFactory
{
    TextParameters CreateFromDrawing(IUIThreadText drawing);
}
