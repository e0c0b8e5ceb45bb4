/*
 * Declares how a text drawing's new corners A and C follow from moving one shape; either corner
 * may come back null.
 */
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;

public interface IGetPixelCoordinatesForTextService
{
    (PixelCoordinates? Acoordinates, PixelCoordinates? Ccoordinates) CalculatePixelCoordinates(ITextRenderingModel textRenderingModel, IShape shape, PixelCoordinates newCoordinates);
}
