/*
 * Toggle for the chart's ask price line. The state is read from and written to
 * ChartOptions.ShowAsk on the shared chart JSON context. When the value changes, the JSON base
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
    [Export(typeof(IChartAskOptionViewModel), InstanceKind.Factory)]
    public class ChartAskOptionViewModel : ChartJsonBooleanOptionViewModelBase, IChartAskOptionViewModel
    {
        /// <summary>
        /// The getter captures the chartJsonContext parameter rather than the field, because the
        /// base constructor calls it before the ChartJsonContext field is assigned.
        /// </summary>
        public ChartAskOptionViewModel(IChartJsonContext chartJsonContext, IMobileRelayCommandFactory mobileRelayCommandFactory) : base(chartJsonContext, mobileRelayCommandFactory, () => chartJsonContext.ChartOptions.ShowAsk)
        {
        }

        public string Name => MobileStrings.Chart_AskPriceLine;

        protected override void SetValue(bool latestValue)
        {
            ChartJsonContext.ChartOptions.ShowAsk = latestValue;
        }
    }
}
