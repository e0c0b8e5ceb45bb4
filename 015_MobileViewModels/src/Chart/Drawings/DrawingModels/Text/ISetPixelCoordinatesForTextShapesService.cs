/*
 * Declares a service that positions every shape of an existing text model from corners A and C,
 * changing that model in place.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Core.Container;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;

public interface ISetPixelCoordinatesForTextShapesService
{
    void SetPixelCoordinatesForPoints(ITextRenderingModel textRenderingModel, PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates);
}
