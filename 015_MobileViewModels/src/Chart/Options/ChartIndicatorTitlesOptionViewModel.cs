/*
 * Toggle for showing indicator titles on the chart. The state is read from and written to
 * ChartOptions.ShowIndicatorTitles on the shared chart JSON context. After a change, the JSON base
 * class raises OptionsUpdated for the other options on that context and then saves the chart.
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
    [Export(typeof(IChartIndicatorTitlesOptionViewModel), InstanceKind.Factory)]
    public class ChartIndicatorTitlesOptionViewModel : ChartJsonBooleanOptionViewModelBase, IChartIndicatorTitlesOptionViewModel
    {
        /// <summary>
        /// The getter captures the chartJsonContext parameter, since the base constructor invokes
        /// it for the initial IsSelected before the ChartJsonContext field is assigned here.
        /// </summary>
        public ChartIndicatorTitlesOptionViewModel(IChartJsonContext chartJsonContext, IMobileRelayCommandFactory mobileRelayCommandFactory) : base(chartJsonContext, mobileRelayCommandFactory, () => chartJsonContext.ChartOptions.ShowIndicatorTitles)
        {
        }

        public string Name => MobileStrings.IndicatorTitles;
        
        protected override void SetValue(bool latestValue)
        {
            ChartJsonContext.ChartOptions.ShowIndicatorTitles = latestValue;
        }
    }
}
