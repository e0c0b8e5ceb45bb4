/*
 * Builds a synchronization service from the caller's filter and repositories, plus the message
 * factory injected here.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

/// <summary>
/// Registered as a single instance, so every service built by it shares one message factory.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IDrawingSynchronizationServiceFactory))]
public sealed class DrawingSynchronizationServiceFactory : IDrawingSynchronizationServiceFactory
{
    private readonly IDrawingMessageFactory _drawingMessageFactory;

    public DrawingSynchronizationServiceFactory(IDrawingMessageFactory drawingMessageFactory)
    {
        _drawingMessageFactory = drawingMessageFactory;
    }

    public IDrawingSynchronizationService Create(IDrawingForUIThreadFilter filter,
        IMainThreadDrawingRepository mainThreadDrawingRepository,
        IUIThreadDrawingRepository uiThreadDrawingRepository,
        IUpdateMainThreadDrawingService updateMainThreadDrawingService) =>
        new DrawingSynchronizationService(filter, mainThreadDrawingRepository, uiThreadDrawingRepository, _drawingMessageFactory);
}
