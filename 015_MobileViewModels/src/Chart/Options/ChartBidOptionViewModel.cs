/*
 * Toggle for the chart's bid price line. The state is read from and written to
 * ChartOptions.ShowBid on the shared chart JSON context. When the value changes, the JSON base
 * class broadcasts OptionsUpdated and saves the chart.
 */
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Options
{
    [Export(typeof(IChartBidOptionViewModel), InstanceKind.Factory)]
    public class ChartBidOptionViewModel : ChartJsonBooleanOptionViewModelBase, IChartBidOptionViewModel
    {
        /// <summary>
        /// The getter uses the chartJsonContext parameter rather than the field, since the base
        /// constructor calls it before the ChartJsonContext field is assigned.
        /// </summary>
        public ChartBidOptionViewModel(IChartJsonContext chartJsonContext, IMobileRelayCommandFactory mobileRelayCommandFactory) : base(chartJsonContext, mobileRelayCommandFactory, () => chartJsonContext.ChartOptions.ShowBid)
        {
        }

        public string Name => MobileStrings.Chart_BidPriceLine;

        protected override void SetValue(bool latestValue)
        {
            ChartJsonContext.ChartOptions.ShowBid = latestValue;
        }
    }
}
