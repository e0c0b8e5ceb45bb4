/*
 * Binds the chart's show-orders option to a toggle. The base reads the current value through the
 * lambda it is given, and SetValue writes the chosen value back to ChartOptions.ShowOrders.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Options
{
    [Export(typeof(IChartOrdersOptionViewModel), InstanceKind.Factory)]
    public class ChartOrdersOptionViewModel : ChartJsonBooleanOptionViewModelBase, IChartOrdersOptionViewModel
    {
        public ChartOrdersOptionViewModel(IChartJsonContext chartJsonContext, IMobileRelayCommandFactory mobileRelayCommandFactory) : base(chartJsonContext, mobileRelayCommandFactory, () => chartJsonContext.ChartOptions.ShowOrders)
        {
        }

        public string Name => MobileStrings.Orders;

        /// <summary>
        /// Writes the same flag that the constructor's lambda reads.
        /// </summary>
        protected override void SetValue(bool latestValue)
        {
            ChartJsonContext.ChartOptions.ShowOrders = latestValue;
        }
    }
}
