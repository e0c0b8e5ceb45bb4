/*
 * Adds no members to IDrawingTypeMessageHandler; it gives the Fibonacci expansion message strategy
 * a type of its own.
 */
using Core.Container;
using Mobile.Domain.Drawings.FibonacciExpansion;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciExpansion;
using Mobile.ViewModels.Extensions;
using System.Linq;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IFibonacciExpansionMessageStrategy : IDrawingTypeMessageHandler
{
}
