/*
 * Declares two ways to build a text rendering model: from the drawing with screen bounds and chart
 * transformations, or directly from pixel corners A and C.
 */
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Extensions;
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;

public interface ITextCreateRenderingModelService
{
    ITextRenderingModel CreateRenderingModel(IUIThreadText uiThreadText, Bounds screenBounds, IUIThreadTransformationsProvider uiThreadTransformationsProvider);
    ITextRenderingModel Create(IUIThreadText uiThreadText, PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates);
}
