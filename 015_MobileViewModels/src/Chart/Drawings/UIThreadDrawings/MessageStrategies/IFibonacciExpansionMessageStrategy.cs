using System.Linq;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IFibonacciExpansionMessageStrategy : IDrawingTypeMessageHandler
{
}
