/*
 * Binds the chart's tick volume option to a toggle. The base reads ChartOptions.ShowVolume through
 * the lambda it is given, and SetValue writes the chosen value back to that same flag.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Options
{
    [Export(typeof(IChartTickVolumeOptionViewModel), InstanceKind.Factory)]
    public class ChartTickVolumeOptionViewModel : ChartJsonBooleanOptionViewModelBase, IChartTickVolumeOptionViewModel
    {
        public ChartTickVolumeOptionViewModel(IChartJsonContext chartJsonContext, IMobileRelayCommandFactory mobileRelayCommandFactory) : base(chartJsonContext, mobileRelayCommandFactory, () => chartJsonContext.ChartOptions.ShowVolume)
        {
        }

        public string Name => MobileStrings.Chart_TickVolume;

        /// <summary>
        /// The label says tick volume, but the flag written is ShowVolume.
        /// </summary>
        protected override void SetValue(bool latestValue)
        {
            ChartJsonContext.ChartOptions.ShowVolume = latestValue;
        }
    }
}
