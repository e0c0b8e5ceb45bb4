/*
 * Adds no members to IDrawingTypeMessageHandler; it gives the Fibonacci timezones strategy its own
 * type.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciTimezones;
using Mobile.ViewModels.Extensions;
using System.Linq;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IFibonacciTimezonesMessageStrategy : IDrawingTypeMessageHandler
{
}
