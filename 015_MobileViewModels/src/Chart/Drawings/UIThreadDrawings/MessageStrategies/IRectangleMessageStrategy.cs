/*
 * Adds no members to IDrawingTypeMessageHandler; RectangleMessageStrategy is exported under it as
 * a single instance.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Fillable.Rectangle;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Rectangle;
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IRectangleMessageStrategy : IDrawingTypeMessageHandler
{
}
