/*
 * Toggle for the chart grid. The state is read from and written to ChartOptions.ShowGrid on the
 * shared chart JSON context. After each change, the JSON base class raises OptionsUpdated so
 * sibling options resync, then saves the chart.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Core.Container;
using Core.Binding.Core;
using Mobile.Domain.Chart;
using Mobile.AlgoModel.Chart;
using Mobile.LocalizedStrings;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;

namespace Mobile.ViewModels.Chart.Options
{
    [Export(typeof(IChartGridOptionViewModel), InstanceKind.Factory)]
    public class ChartGridOptionViewModel : ChartJsonBooleanOptionViewModelBase, IChartGridOptionViewModel
    {
        /// <summary>
        /// The getter reads the chartJsonContext parameter, because the ChartJsonContext field is
        /// still unset when the base constructor first calls it.
        /// </summary>
        public ChartGridOptionViewModel(IChartJsonContext chartJsonContext, IMobileRelayCommandFactory mobileRelayCommandFactory) : base(chartJsonContext, mobileRelayCommandFactory, () => chartJsonContext.ChartOptions.ShowGrid)
        {
        }

        public string Name => MobileStrings.Chart_Grid;

        protected override void SetValue(bool latestValue)
        {
            ChartJsonContext.ChartOptions.ShowGrid = latestValue;
        }
    }
}
