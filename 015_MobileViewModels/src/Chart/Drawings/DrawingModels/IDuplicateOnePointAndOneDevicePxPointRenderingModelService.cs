using System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels;

/// <summary>
/// Builds the rendering model of a copied drawing that is stored as one price/time point plus a
/// size in dp, shifted so the copy does not cover the original.
/// </summary>
public interface IDuplicateOnePointAndOneDevicePxPointRenderingModelService
{
    TRenderingModel Duplicate<TRenderingModel>(
        IUIThreadTransformationsProvider uiThreadTransformationsProvider,
        IPoint originalPoint,
        double widthInDp,
        double heightInDp,
        Func<PixelCoordinates, PixelCoordinates, TRenderingModel> createRenderingModel);
}
