using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IFibonacciFanMessageStrategy : IDrawingTypeMessageHandler
{
}
