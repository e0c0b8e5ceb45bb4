/*
 * Binds the chart's period-separators option to a toggle. The base reads the current value through
 * the lambda passed to it, and SetValue writes the chosen value back to
 * ChartOptions.ShowPeriodSeparators.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Options
{
    [Export(typeof(IChartPeriodSeparatorsOptionViewModel), InstanceKind.Factory)]
    public class ChartPeriodSeparatorsOptionViewModel : ChartJsonBooleanOptionViewModelBase, IChartPeriodSeparatorsOptionViewModel
    {
        public ChartPeriodSeparatorsOptionViewModel(IChartJsonContext chartJsonContext, IMobileRelayCommandFactory mobileRelayCommandFactory) : base(chartJsonContext, mobileRelayCommandFactory, () => chartJsonContext.ChartOptions.ShowPeriodSeparators)
        {
        }

        public string Name => MobileStrings.Chart_PeriodSeparators;

        /// <summary>
        /// Writes the same flag that the constructor's lambda reads.
        /// </summary>
        protected override void SetValue(bool latestValue)
        {
            ChartJsonContext.ChartOptions.ShowPeriodSeparators = latestValue;
        }
    }
}
