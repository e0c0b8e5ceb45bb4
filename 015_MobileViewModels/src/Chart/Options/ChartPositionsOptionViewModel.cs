/*
 * Binds the chart's show-positions option to a toggle. The base reads the current value through
 * the lambda it is given, and SetValue writes the chosen value back to ChartOptions.ShowPositions.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Options
{
    [Export(typeof(IChartPositionsOptionViewModel), InstanceKind.Factory)]
    public class ChartPositionsOptionViewModel : ChartJsonBooleanOptionViewModelBase, IChartPositionsOptionViewModel
    {
        public ChartPositionsOptionViewModel(IChartJsonContext chartJsonContext, IMobileRelayCommandFactory mobileRelayCommandFactory) : base(chartJsonContext, mobileRelayCommandFactory, () => chartJsonContext.ChartOptions.ShowPositions)
        {
        }

        public string Name => MobileStrings.Positions;

        /// <summary>
        /// Writes the same flag that the constructor's lambda reads.
        /// </summary>
        protected override void SetValue(bool latestValue)
        {
            ChartJsonContext.ChartOptions.ShowPositions = latestValue;
        }
    }
}
