/*
 * Binds the chart's price-alerts option to a toggle. The base reads the current value through the
 * lambda it is given, and SetValue writes the chosen value back to ChartOptions.ShowPriceAlerts.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Options
{
    [Export(typeof(IChartPriceAlertsOptionViewModel), InstanceKind.Factory)]
    public class ChartPriceAlertsOptionViewModel : ChartJsonBooleanOptionViewModelBase, IChartPriceAlertsOptionViewModel
    {
        public ChartPriceAlertsOptionViewModel(IChartJsonContext chartJsonContext, IMobileRelayCommandFactory mobileRelayCommandFactory) : base(chartJsonContext, mobileRelayCommandFactory, () => chartJsonContext.ChartOptions.ShowPriceAlerts)
        {
        }

        public string Name => MobileStrings.PriceAlerts;

        /// <summary>
        /// Writes the same flag that the constructor's lambda reads.
        /// </summary>
        protected override void SetValue(bool latestValue)
        {
            ChartJsonContext.ChartOptions.ShowPriceAlerts = latestValue;
        }
    }
}
