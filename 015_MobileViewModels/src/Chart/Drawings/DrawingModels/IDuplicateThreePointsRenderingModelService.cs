using System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels;

/// <summary>
/// Builds the rendering model of a copied three-point drawing at the original's points, shifted so
/// the copy does not cover the original.
/// </summary>
public interface IDuplicateThreePointsRenderingModelService
{
    TRenderingModel Duplicate<TRenderingModel>(
        IUIThreadTransformationsProvider uiThreadTransformationsProvider,
        IPoint originalPointA,
        IPoint originalPointB,
        IPoint originalPointC,
        Func<PixelCoordinates, PixelCoordinates, PixelCoordinates, TRenderingModel> createRenderingModel);
}
