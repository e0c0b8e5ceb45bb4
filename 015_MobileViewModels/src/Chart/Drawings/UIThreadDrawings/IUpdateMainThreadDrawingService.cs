/*
 * Takes a points message built for a main-thread drawing, the reverse of the main-to-UI updates.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUpdateMainThreadDrawingService
{
    void UpdateDrawingPoints(IUpdateMainThreadDrawingPointsMessage message);
}
