using System;
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels;

[Export(typeof(IDuplicateTwoPointsRenderingModelService))]
public sealed class DuplicateTwoPointsRenderingModelService : IDuplicateTwoPointsRenderingModelService
{
    /// <summary>
    /// Both points are converted with the current transformations and moved by the same duplicate
    /// offset, so the copy keeps the original's shape and size on screen.
    /// </summary>
    public TRenderingModel Duplicate<TRenderingModel>(
        IUIThreadTransformationsProvider uiThreadTransformationsProvider,
        IPoint originalStartPoint,
        IPoint originalEndPoint,
        Func<PixelCoordinates, PixelCoordinates, TRenderingModel> createRenderingModel)
    {
        var startPixelCoordinates = DuplicatedDrawingOffset.Apply(uiThreadTransformationsProvider.GetPixelCoordinates(originalStartPoint));
        var endPixelCoordinates = DuplicatedDrawingOffset.Apply(uiThreadTransformationsProvider.GetPixelCoordinates(originalEndPoint));

        return createRenderingModel(startPixelCoordinates, endPixelCoordinates);
    }
}
