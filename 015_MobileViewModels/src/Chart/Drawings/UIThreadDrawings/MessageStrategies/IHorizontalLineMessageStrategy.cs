/*
 * Adds no members to IDrawingTypeMessageHandler; it gives the horizontal-line strategy its own
 * type.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.HorizontalLine;
using Mobile.ViewModels.Extensions;
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IHorizontalLineMessageStrategy : IDrawingTypeMessageHandler
{
}
