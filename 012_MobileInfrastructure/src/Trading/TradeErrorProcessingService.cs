/*
 * Exported ITradeErrorProcessingService whose Report returns without using the error code it
 * receives.
 */
using Core.Container;
using Mobile.Domain.Trading;

namespace Mobile.Infrastructure.Trading
{
    [Export(typeof (ITradeErrorProcessingService))]
    public class TradeErrorProcessingService : ITradeErrorProcessingService
    {
        public void Report(string errorCode)
        {
        }
    }
}
