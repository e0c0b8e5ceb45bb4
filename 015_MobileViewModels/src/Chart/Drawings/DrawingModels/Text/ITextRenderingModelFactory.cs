using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;

/// <summary>
/// Builds the rendering model of a text note from its opposite frame corners A and C.
/// </summary>
public interface ITextRenderingModelFactory
{
    ITextRenderingModel Create(IUIThreadText uiThreadText, PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates);
}
