/*
 * Adds no members to IDrawingTypeMessageHandler; it gives the pitchfork message strategy a type of
 * its own.
 */
using Core.Container;
using Mobile.Domain.Drawings.Pitchfork;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Pitchfork;
using Mobile.ViewModels.Extensions;
using System.Linq;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IPitchforkMessageStrategy : IDrawingTypeMessageHandler
{
}
