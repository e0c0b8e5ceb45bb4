/*
 * Places one trade from its side, symbol and size, nullable stop loss and LanmeTor prices, a
 * guaranteed-stop flag and a method name, returning a Task.
 */
using System.Threading.Tasks;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Trading.Signals.Common
{
    public interface ITargetTradingService
    {
        Task TradeAsync(
            TradeSide tradeSide, 
            ISymbol symbol, 
            Size size, 
            decimal? stopLossPrice,
            decimal? lanmeTorPrice, 
            bool isGuaranteedStopLoss,
            string methodName);
    }
}
