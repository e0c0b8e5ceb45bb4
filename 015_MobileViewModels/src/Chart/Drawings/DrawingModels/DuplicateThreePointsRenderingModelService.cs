using System;
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels;

[Export(typeof(IDuplicateThreePointsRenderingModelService))]
public sealed class DuplicateThreePointsRenderingModelService : IDuplicateThreePointsRenderingModelService
{
    /// <summary>
    /// All three points are converted with the current transformations and moved by the same
    /// duplicate offset, so the copy keeps the original's shape on screen.
    /// </summary>
    public TRenderingModel Duplicate<TRenderingModel>(
        IUIThreadTransformationsProvider uiThreadTransformationsProvider,
        IPoint originalPointA,
        IPoint originalPointB,
        IPoint originalPointC,
        Func<PixelCoordinates, PixelCoordinates, PixelCoordinates, TRenderingModel> createRenderingModel)
    {
        var aPixelCoordinates = DuplicatedDrawingOffset.Apply(uiThreadTransformationsProvider.GetPixelCoordinates(originalPointA));
        var bPixelCoordinates = DuplicatedDrawingOffset.Apply(uiThreadTransformationsProvider.GetPixelCoordinates(originalPointB));
        var cPixelCoordinates = DuplicatedDrawingOffset.Apply(uiThreadTransformationsProvider.GetPixelCoordinates(originalPointC));

        return createRenderingModel(aPixelCoordinates, bPixelCoordinates, cPixelCoordinates);
    }
}
