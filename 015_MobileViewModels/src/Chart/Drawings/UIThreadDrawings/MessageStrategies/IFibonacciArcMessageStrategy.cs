using System.Linq;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IFibonacciArcMessageStrategy : IDrawingTypeMessageHandler
{
}
