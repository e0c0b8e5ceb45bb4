/*
 * Adds no members to IDrawingTypeMessageHandler; it gives the arrow-line message strategy a type
 * of its own.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Beam;
using Mobile.Domain.Drawings.Beam;
using Mobile.Domain.Extensions;
using Mobile.Domain.Drawings;
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IArrowLineMessageStrategy : IDrawingTypeMessageHandler
{
}
