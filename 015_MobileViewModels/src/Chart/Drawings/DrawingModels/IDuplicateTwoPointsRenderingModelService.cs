using System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels;

/// <summary>
/// Builds the rendering model of a copied two-point drawing at the original's points, shifted so
/// the copy does not cover the original.
/// </summary>
public interface IDuplicateTwoPointsRenderingModelService
{
    TRenderingModel Duplicate<TRenderingModel>(
        IUIThreadTransformationsProvider uiThreadTransformationsProvider,
        IPoint originalStartPoint,
        IPoint originalEndPoint,
        Func<PixelCoordinates, PixelCoordinates, TRenderingModel> createRenderingModel);
}
