/*
 * Supplies the number of decimal digits for an indicator panel's price scale, computed on the UI
 * thread. CalculateValue takes the current symbol's digit info and the metadata of every indicator
 * instance in the repository, and passes both to the scale precision calculator. The constructor
 * subscribes to symbol replacement so that a new symbol calls Invalidate. Dispose removes that
 * subscription before the base cleanup runs.
 */
using System.Linq;
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Metadata;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.ViewModels.Chart.Panels.ScalePrecision
{
    [Core.Container.Export(
        lifetimeScope: LifetimeScope.Transient,
        nonSharedType: typeof(IIndicatorPanelScalePrecisionValueSource)
    )]
    public partial class IndicatorPanelScalePrecisionValueSource
        : UIThreadValueSourceBase<int>,
          IIndicatorPanelScalePrecisionValueSource
    {
        private readonly IChartContext _chartContext;
        private readonly IScalePrecisionCalculator _scalePrecisionCalculator;
        private readonly IUIThreadIndicatorInstanceRepository _uiThreadIndicatorInstanceRepository;

        public IndicatorPanelScalePrecisionValueSource(IUIThreadIndicatorInstanceRepository uiThreadIndicatorInstanceRepository,
            IChartContext chartContext, IScalePrecisionCalculator scalePrecisionCalculator)
        {
            _uiThreadIndicatorInstanceRepository = uiThreadIndicatorInstanceRepository;
            _chartContext = chartContext;
            _scalePrecisionCalculator = scalePrecisionCalculator;

            // Symbol replacement is the only event wired here. The indicator list is read fresh
            // each time CalculateValue runs.
            _chartContext.SymbolWrapper.UIThreadReplaced += OnSymbolUIThreadReplaced;
        }

        private void OnSymbolUIThreadReplaced() => Invalidate();

        protected override int CalculateValue()
        {
            // DigitsInfo is null while no symbol is loaded, and the calculator receives that null
            // as is.
            var digitsInfo = _chartContext.SymbolWrapper.UIThreadSymbol?.DigitsInfo;
            
            IIndicatorMetadata[] indicatorMetadataArray =
                _uiThreadIndicatorInstanceRepository
                    .Instances.Select(i => i.Settings.Metadata).ToArray();

            return _scalePrecisionCalculator.GetScalePrecision(indicatorMetadataArray, digitsInfo);
        }

        public override void Dispose()
        {
            // Detaches the handler so the chart context's symbol wrapper no longer references this
            // transient instance after disposal.
            _chartContext.SymbolWrapper.UIThreadReplaced -= OnSymbolUIThreadReplaced;

            base.Dispose();
        }
    }
}
