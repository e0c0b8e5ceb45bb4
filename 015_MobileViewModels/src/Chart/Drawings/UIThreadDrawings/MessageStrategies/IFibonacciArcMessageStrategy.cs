/*
 * Adds no members to IDrawingTypeMessageHandler; it gives the Fibonacci arc message strategy its
 * own type.
 */
using Core.Container;
using Mobile.Domain.Drawings.FibonacciArc;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciArc;
using Mobile.ViewModels.Extensions;
using System.Linq;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IFibonacciArcMessageStrategy : IDrawingTypeMessageHandler
{
}
