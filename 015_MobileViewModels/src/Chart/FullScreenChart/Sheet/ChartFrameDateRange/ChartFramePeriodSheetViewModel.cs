/*
 * Backs the period tab of the chart frame bottom sheet: a sorted list of favorite chart frame
 * periods, a footer item for browsing periods, and the selected entry. The constructor builds a
 * sorted view-model collection over the persistence service items, wrapping each period through
 * the item factory and ordering with the comparer. Selection starts at the first item that reports
 * IsSelected. Every update of the period context on the UI thread is forwarded as CloseRequested.
 * Dispose unsubscribes and then disposes the list, the selection field and the footer, and the
 * factory below supplies its shared dependencies together with per-chart contexts.
 */
using System.Linq;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Chart;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;
using System;
using Mobile.AlgoModel.Chart;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange
{
    public interface IChartFramePeriodSheetViewModel : IViewModel, IDisposable
    {
        /// <summary>
        /// Raised from the implementation whenever the period context reports an update; the parent
        /// sheet listens to it to close itself.
        /// </summary>
        event Action CloseRequested;
        UIThreadCollection<IFavoriteChartFramePeriodViewModel> Items { get; }
        IChartFramePeriodFooterViewModel BrowsePeriodsItem { get; }
        IFavoriteChartFramePeriodViewModel SelectedItem { get; set; }
        string AnalyticScreenId { get; }
        string Title { get; }
    }

    public sealed class ChartFramePeriodSheetViewModel : ViewModel, IChartFramePeriodSheetViewModel
    {
        /// <summary>
        /// Kept only so Dispose can detach the handler added in the constructor.
        /// </summary>
        private readonly IChartFramePeriodContext _chartFramePeriodContext;
        /// <summary>
        /// Holds the selection; each Set receives the property name for change notification.
        /// </summary>
        private readonly IThreadSafeField<IFavoriteChartFramePeriodViewModel> _selectedItemViewModelField;

        public ChartFramePeriodSheetViewModel(
            IThreadSafeChartContext threadSafeChartContext,
            IChartFramePeriodContext chartFramePeriodContext,
            IChartJsonContext chartJsonContext,
            IViewModelCollectionFactory viewModelCollectionFactory,
            IFavoriteChartFramePeriodPersistenceService favoriteChartFramePeriodPersistenceService,
            IFavoriteChartFramePeriodViewModelFactory favoriteChartFramePeriodViewModelFactory,
            IChartFramePeriodFooterViewModelFactory chartFramePeriodFooterViewModelFactory,
            IChartFramePeriodItemComparer chartFramePeriodItemComparer)
        {
            _chartFramePeriodContext = chartFramePeriodContext;

            // The collection is built from the persistence service items, and each item view model
            // gets the same chart contexts as this sheet.
            ISortedViewModelCollection<IFavoriteChartFramePeriodViewModel> viewModelCollection =
                viewModelCollectionFactory.CreateSorted<Mobile.Domain.ChartFrames.ChartFramePeriod, IFavoriteChartFramePeriodViewModel>(
                    favoriteChartFramePeriodPersistenceService.Items,
                    item => favoriteChartFramePeriodViewModelFactory.Create(
                        item,
                        threadSafeChartContext,
                        chartJsonContext),
                    chartFramePeriodItemComparer);

            BrowsePeriodsItem =
                chartFramePeriodFooterViewModelFactory.Create(
                    threadSafeChartContext,
                    chartFramePeriodContext,
                    chartJsonContext);

            // The first item whose IsSelected is true, or null when no favorite matches.
            _selectedItemViewModelField =
                ThreadSafeFields.CreateMutable(
                    this,
                    viewModelCollection.FirstOrDefault(i => i.IsSelected));

            Items = viewModelCollection.AsUIThreadCollection();
            // Raised once the field exists, so bindings read the initial selection.
            RaisePropertyChanged(nameof(SelectedItem));

            // Every context update, whatever its cause, leads to a close request.
            _chartFramePeriodContext.UpdatedInUIThread += RequestClose;
        }

        /// <summary>
        /// Analytics reuses the localized title as the screen id.
        /// </summary>
        public string? AnalyticScreenId => Title;

        public event Action? CloseRequested;

        public string Title => MobileStrings.Period;

        public UIThreadCollection<IFavoriteChartFramePeriodViewModel> Items { get; }

        public IChartFramePeriodFooterViewModel BrowsePeriodsItem { get; }

        public IFavoriteChartFramePeriodViewModel SelectedItem
        {
            get => _selectedItemViewModelField.Get();
            set => _selectedItemViewModelField.Set(value, nameof(SelectedItem));
        }

        /// <summary>
        /// Handler for context updates, turned into the CloseRequested event.
        /// </summary>
        private void RequestClose() => CloseRequested.Raise();
        
        /// <summary>
        /// Detaches from the context before disposing children, so later updates no longer reach
        /// this instance.
        /// </summary>
        public override void Dispose()
        {
            _chartFramePeriodContext.UpdatedInUIThread -= RequestClose;
            Items.Dispose();
            _selectedItemViewModelField.Dispose();
            BrowsePeriodsItem.Dispose();
            
            base.Dispose();
        }
    }

    /// <summary>
    /// Container-exported factory that keeps its dependencies and combines them with the per-chart
    /// contexts on each call.
    /// </summary>
    [Core.Container.Export(typeof(IChartFramePeriodSheetViewModelFactory))]
    public sealed class ChartFramePeriodSheetViewModelFactory : IChartFramePeriodSheetViewModelFactory
    {
        private readonly IChartFramePeriodFooterViewModelFactory _chartFramePeriodFooterViewModelFactory;
        private readonly IChartFramePeriodItemComparer _chartFramePeriodItemComparer;
        private readonly IFavoriteChartFramePeriodPersistenceService _favoriteChartFramePeriodPersistenceService;
        private readonly IFavoriteChartFramePeriodViewModelFactory _favoriteChartFramePeriodViewModelFactory;
        private readonly IViewModelCollectionFactory _viewModelCollectionFactory;

        public ChartFramePeriodSheetViewModelFactory(
            IViewModelCollectionFactory viewModelCollectionFactory,
            IFavoriteChartFramePeriodPersistenceService favoriteChartFramePeriodPersistenceService,
            Domain.Repositories.Collections.Joint.IJointRepositoryItemsCollectionFactory jointRepositoryItemsCollectionFactory,
            IFavoriteChartFramePeriodViewModelFactory favoriteChartFramePeriodViewModelFactory,
            IChartFramePeriodFooterViewModelFactory chartFramePeriodFooterViewModelFactory,
            IChartFramePeriodItemComparer chartFramePeriodItemComparer)
        {
            _viewModelCollectionFactory = viewModelCollectionFactory;
            _favoriteChartFramePeriodPersistenceService = favoriteChartFramePeriodPersistenceService;
            _favoriteChartFramePeriodViewModelFactory = favoriteChartFramePeriodViewModelFactory;
            _chartFramePeriodFooterViewModelFactory = chartFramePeriodFooterViewModelFactory;
            _chartFramePeriodItemComparer = chartFramePeriodItemComparer;
        }

        /// <summary>
        /// Each call builds a new sheet view model, which the caller must dispose.
        /// </summary>
        public IChartFramePeriodSheetViewModel Create(
            IThreadSafeChartContext threadSafeChartContext,
            IChartFramePeriodContext chartFramePeriodContext,
            IChartJsonContext chartJsonContext) =>
            new ChartFramePeriodSheetViewModel(
                threadSafeChartContext,
                chartFramePeriodContext,
                chartJsonContext,
                _viewModelCollectionFactory,
                _favoriteChartFramePeriodPersistenceService,
                _favoriteChartFramePeriodViewModelFactory,
                _chartFramePeriodFooterViewModelFactory,
                _chartFramePeriodItemComparer);
    }
}
