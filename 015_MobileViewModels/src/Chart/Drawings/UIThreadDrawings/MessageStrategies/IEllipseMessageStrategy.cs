/*
 * Adds no members to IDrawingTypeMessageHandler; it gives the ellipse message strategy a type of
 * its own.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Fillable.Ellipse;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Ellipse;
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IEllipseMessageStrategy : IDrawingTypeMessageHandler
{
}
