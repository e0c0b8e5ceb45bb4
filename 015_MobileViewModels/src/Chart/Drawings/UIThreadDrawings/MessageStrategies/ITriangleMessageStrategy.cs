/*
 * Adds no members to IDrawingTypeMessageHandler; TriangleMessageStrategy is exported under it as a
 * single instance.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Fillable.Triangle;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Triangle;
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface ITriangleMessageStrategy : IDrawingTypeMessageHandler
{
}
