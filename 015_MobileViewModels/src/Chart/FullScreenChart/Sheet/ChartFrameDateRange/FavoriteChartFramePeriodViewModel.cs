/*
 * One favorite period entry in the period sheet. Clicking writes this entry's period into the
 * shared period context, clears the chart's selected sheet, and switches the plot type to Heikin
 * Ashi when the service says so for the change from the old period to the new one. IsSelected is
 * computed on each read by comparing the context period with this entry's period. Each context
 * update on the main thread raises a change notification for it, so the selection mark stays
 * current. The factory below holds shared services and adds per-chart contexts on each call.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.AlgoModel.Chart;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange
{
    public partial interface IFavoriteChartFramePeriodViewModel : IChartFramePeriodViewModelBase
    {
    }

    public sealed class FavoriteChartFramePeriodViewModel : ViewModel, IFavoriteChartFramePeriodViewModel
    {
        private readonly IChartJsonContext _chartJsonContext;
        private readonly Domain.ChartFrames.IIsChartFramePeriodChangedToHeikinAshiService _isChartFramePeriodChangedToHeikinAshiService;
        private readonly IThreadSafeChartContext _threadSafeChartContext;

        public FavoriteChartFramePeriodViewModel(
            IThreadSafeChartContext threadSafeChartContext,
            Domain.ChartFrames.ChartFramePeriod chartFramePeriod,
            IMobileRelayCommandFactory mobileRelayCommandFactory,
            Domain.ChartFrames.IIsChartFramePeriodChangedToHeikinAshiService isChartFramePeriodChangedToHeikinAshiService,
            IChartJsonContext chartJsonContext)
        {
            ChartFramePeriod = chartFramePeriod;
            _threadSafeChartContext = threadSafeChartContext;
            _isChartFramePeriodChangedToHeikinAshiService = isChartFramePeriodChangedToHeikinAshiService;
            _chartJsonContext = chartJsonContext;

            // The command runs ApplyChartFramePeriod and is disposed together with this view
            // model.
            ClickCommand = mobileRelayCommandFactory.Create(ApplyChartFramePeriod);
            // Detached in Dispose; until then every context update refreshes IsSelected.
            _chartJsonContext.ChartFramePeriodContext.UpdatedInMainThread += OnChartFramePeriodContextUpdated;
        }

        public Domain.ChartFrames.ChartFramePeriod ChartFramePeriod { get; }
        public IMobileCommand ClickCommand { get; }
        public string Title => ChartFramePeriod.ToShortName();
        /// <summary>
        /// No selection state is stored; the value follows the shared context.
        /// </summary>
        public bool IsSelected => _chartJsonContext.ChartFramePeriodContext.ChartFramePeriod == ChartFramePeriod;

        private void ApplyChartFramePeriod()
        {
            // Read before the write because the service below compares the old and new periods.
            var oldValue = _chartJsonContext.ChartFramePeriodContext.ChartFramePeriod;
            _chartJsonContext.ChartFramePeriodContext.ChartFramePeriod = ChartFramePeriod;
            // After the period is applied, the chart's selected sheet is set to none.
            _threadSafeChartContext.SelectedSheetContext.SetValue(null);
            // The plot type changes only when the service reports this case; otherwise it is left
            // as it was.
            if (_isChartFramePeriodChangedToHeikinAshiService.IsChartFramePeriodChangedToHeikinAshi(oldValue, ChartFramePeriod))
            {
                _threadSafeChartContext.ChartPlotTypeContext.SetValue(ChartPlotType.HeikinAshi);
            }
        }

        private void OnChartFramePeriodContextUpdated()
        {
            // Raised on every context update, even one that leaves this entry's state unchanged.
            RaisePropertyChanged(nameof(IsSelected));
        }
        
        /// <summary>
        /// Detaches from the context first, then disposes the command and the base.
        /// </summary>
        public override void Dispose()
        {
            _chartJsonContext.ChartFramePeriodContext.UpdatedInMainThread -= OnChartFramePeriodContextUpdated;
            ClickCommand.Dispose();
            
            base.Dispose();
        }
    }

    /// <summary>
    /// Container-exported factory that keeps the command factory and the Heikin Ashi service shared
    /// across all entries.
    /// </summary>
    [Export(typeof(IFavoriteChartFramePeriodViewModelFactory))]
    public sealed class FavoriteChartFramePeriodViewModelFactory : IFavoriteChartFramePeriodViewModelFactory
    {
        private readonly Domain.ChartFrames.IIsChartFramePeriodChangedToHeikinAshiService _isChartFramePeriodChangedToHeikinAshiService;
        private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

        public FavoriteChartFramePeriodViewModelFactory(
            IMobileRelayCommandFactory mobileRelayCommandFactory,
            Domain.ChartFrames.IIsChartFramePeriodChangedToHeikinAshiService isChartFramePeriodChangedToHeikinAshiService)
        {
            _mobileRelayCommandFactory = mobileRelayCommandFactory;
            _isChartFramePeriodChangedToHeikinAshiService = isChartFramePeriodChangedToHeikinAshiService;
        }

        /// <summary>
        /// Each call creates a new entry view model, which the caller must dispose.
        /// </summary>
        public IFavoriteChartFramePeriodViewModel Create(
            Domain.ChartFrames.ChartFramePeriod chartFramePeriod,
            IThreadSafeChartContext threadSafeChartContext,
            IChartJsonContext chartJsonContext) =>
            new FavoriteChartFramePeriodViewModel(
                threadSafeChartContext,
                chartFramePeriod,
                _mobileRelayCommandFactory,
                _isChartFramePeriodChangedToHeikinAshiService,
                chartJsonContext);
    }
}
