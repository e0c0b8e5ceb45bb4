/*
 * Binds the chart's targets option to a toggle. The base reads the current value through the
 * lambda it is given, and SetValue writes the chosen value back to ChartOptions.ShowTargets.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Options
{
    [Export(typeof(IChartTargetsOptionViewModel), InstanceKind.Factory)]
    public class ChartTargetsOptionViewModel : ChartJsonBooleanOptionViewModelBase, IChartTargetsOptionViewModel
    {
        public ChartTargetsOptionViewModel(IChartJsonContext chartJsonContext, IMobileRelayCommandFactory mobileRelayCommandFactory) : base(chartJsonContext, mobileRelayCommandFactory, () => chartJsonContext.ChartOptions.ShowTargets)
        {
        }

        public string Name => MobileStrings.Chart_Targets;

        /// <summary>
        /// Writes the same flag that the constructor's lambda reads.
        /// </summary>
        protected override void SetValue(bool latestValue)
        {
            ChartJsonContext.ChartOptions.ShowTargets = latestValue;
        }
    }
}
