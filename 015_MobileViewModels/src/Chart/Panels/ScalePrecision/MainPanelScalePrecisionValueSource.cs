/*
 * Supplies the price-scale decimal precision for the main chart panel from the current symbol
 * alone, with no indicator metadata involved. Replacing the symbol on the UI thread calls
 * Invalidate. CalculateValue asks the calculator for the symbol's precision or a fallback, and
 * Dispose detaches the handler.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Panels.ScalePrecision
{
    [Core.Container.Export(
        lifetimeScope: LifetimeScope.Transient,
        nonSharedType: typeof(IMainPanelScalePrecisionValueSource)
    )]
    public class MainPanelScalePrecisionValueSource
        : UIThreadValueSourceBase<int>,
          IMainPanelScalePrecisionValueSource
    {
        private readonly IChartContext _chartContext;
        private readonly IScalePrecisionCalculator _scalePrecisionCalculator;

        public MainPanelScalePrecisionValueSource(
            IChartContext chartContext,
            IScalePrecisionCalculator scalePrecisionCalculator)
        {
            _chartContext = chartContext;
            _scalePrecisionCalculator = scalePrecisionCalculator;

            _chartContext.SymbolWrapper.UIThreadReplaced += OnSymbolUIThreadReplaced;
        }

        private void OnSymbolUIThreadReplaced() => Invalidate();

        protected override int CalculateValue()
        {
            // Null-conditional access yields null digits when no symbol is set, which leaves the
            // choice of fallback to the calculator.
            var digitsInfo = _chartContext.SymbolWrapper.UIThreadSymbol?.DigitsInfo;

            return _scalePrecisionCalculator.GetSymbolPrecisionOrFallback(digitsInfo);
        }

        public override void Dispose()
        {
            _chartContext.SymbolWrapper.UIThreadReplaced -= OnSymbolUIThreadReplaced;

            base.Dispose();
        }
    }
}
