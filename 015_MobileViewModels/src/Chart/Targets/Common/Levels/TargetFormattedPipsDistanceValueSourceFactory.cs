/*
 * Creates pips-distance value sources for target levels. It supplies the two shared calculation
 * and formatting services, so callers give only the price, the direction and the chart symbol
 * wrapper.
 */
using Core.Container;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Targets.Common.Levels
{
    [Export(typeof(ITargetFormattedPipsDistanceValueSourceFactory))]
    public class TargetFormattedPipsDistanceValueSourceFactory : ITargetFormattedPipsDistanceValueSourceFactory
    {
        private readonly IPipsCalculationService _pipsCalculationService;
        private readonly IPipsFormatService _pipsFormatService;

        public TargetFormattedPipsDistanceValueSourceFactory(
            IPipsCalculationService pipsCalculationService,
            IPipsFormatService pipsFormatService)
        {
            _pipsCalculationService = pipsCalculationService;
            _pipsFormatService = pipsFormatService;
        }

        /// <summary>
        /// Arguments are forwarded in the constructor's order, with isRising before price. Each
        /// call returns a new source that stays subscribed to the wrapper and the symbol until it
        /// is disposed.
        /// </summary>
        public IValueSourcePerDependency<string> Create(decimal price, bool isRising,
            IChartSymbolWrapper symbolWrapper)
        {
            return new TargetFormattedPipsDistanceChartValueSource(isRising,
                price, symbolWrapper, _pipsCalculationService, _pipsFormatService);
        }
    }
}
