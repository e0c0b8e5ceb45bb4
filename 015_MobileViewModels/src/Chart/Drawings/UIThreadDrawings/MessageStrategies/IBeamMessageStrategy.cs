/*
 * Adds no members to IDrawingTypeMessageHandler; it gives the beam message strategy its own type.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Beam;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Beam;
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IBeamMessageStrategy : IDrawingTypeMessageHandler
{
}
