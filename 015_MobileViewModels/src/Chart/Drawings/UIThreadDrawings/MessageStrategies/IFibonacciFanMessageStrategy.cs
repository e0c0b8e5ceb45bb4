/*
 * Adds no members to IDrawingTypeMessageHandler; it exists so the Fibonacci fan message strategy
 * has a distinct type of its own.
 */
using Core.Container;
using Mobile.Domain.Drawings.FibonacciFan;
using Mobile.Domain.Drawings.Levels;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciFan;
using Mobile.ViewModels.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IFibonacciFanMessageStrategy : IDrawingTypeMessageHandler
{
}
