/*
 * Lets a caller get a synchronization service bound to its own filter, main-thread repository,
 * UI-thread repository and main-thread update service.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IDrawingSynchronizationServiceFactory
{
    IDrawingSynchronizationService Create(IDrawingForUIThreadFilter filter,
        IMainThreadDrawingRepository mainThreadDrawingRepository,
        IUIThreadDrawingRepository uiThreadDrawingRepository,
        IUpdateMainThreadDrawingService updateMainThreadDrawingService);
}
