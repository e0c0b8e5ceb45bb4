/*
 * Returns the range between the current bid and ask of the chart's UI-thread symbol, which is
 * merged into the main panel's visible range. With only one side present, the range collapses to
 * that single price. With neither side, or no symbol, the result is null.
 */
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Services
{
    [Export(InstanceKind.InstancePerDependency, typeof(ISpotMinMaxProvider))]
    public class SpotMinMaxProvider : ISpotMinMaxProvider
    {
        private readonly IChartContext _chartContext;

        public SpotMinMaxProvider(IChartContext chartContext)
        {
            _chartContext = chartContext;
        }

        public MinMax? GetSpotMinMax()
        {
            ThreadAssert.IsUI();

            if (!_chartContext.ViewPort.AtTheRightestPosition)
            {
                // Chartが最新位置にスクロールしていない場合は推移の可視化は不要なのでNull
                return null;
            }

            var symbol = _chartContext.SymbolWrapper.UIThreadSymbol;

            if (symbol == null)
            {
                return null;
            }

            var ask = symbol.Ask;
            var bid = symbol.Bid;

            if (ask.HasValue && bid.HasValue)
            {
                // Bid is used as the lower bound and ask as the upper bound. Example: bid 1.1000
                // and ask 1.1002 give (1.1000, 1.1002).
                return new MinMax(bid.Value.Value.ToDouble(), ask.Value.Value.ToDouble());
            }

            if (ask.HasValue)
            {
                var askPriceAsDouble = ask.Value.Value.ToDouble();
                return new MinMax(askPriceAsDouble, askPriceAsDouble);
            }

            if (bid.HasValue)
            {
                var bidPriceAsDouble = bid.Value.Value.ToDouble();
                return new MinMax(bidPriceAsDouble, bidPriceAsDouble);
            }

            return null;
        }
    }
}
