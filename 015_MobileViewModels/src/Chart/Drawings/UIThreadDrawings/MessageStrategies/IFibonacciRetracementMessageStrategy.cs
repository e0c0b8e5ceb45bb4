/*
 * Adds no members to IDrawingTypeMessageHandler; it gives the Fibonacci retracement message
 * strategy a type of its own.
 */
using Core.Container;
using Mobile.Domain.Drawings.FibonacciRetracement;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciRetracement;
using Mobile.ViewModels.Extensions;
using System.Linq;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies
{
    public interface IFibonacciRetracementMessageStrategy : IDrawingTypeMessageHandler
    {
    }
}
