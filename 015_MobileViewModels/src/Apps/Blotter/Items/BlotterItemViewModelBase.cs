/*
 * Base class for blotter item view models. It copies the item's id, type and analytic type when
 * constructed and builds a thread-safe time-text view model from the time value source factory.
 * OnShown sends a shown analytics event at most once per instance. Dispose releases the time view
 * model before the base.
 */
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events;
using Mobile.ViewModels.Apps.Blotter.Analytic.Events;
using Mobile.ViewModels.Apps.Blotter.ValueSources;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.Blotter.Items
{
    public abstract class BlotterItemViewModelBase : ViewModel, IBlotterItemViewModel
    {
        protected readonly string AnalyticItemType;
        protected readonly IAnalyticService AnalyticService;
        /// <summary>
        /// Stays false until the first Track call returns, so repeated OnShown calls after that
        /// send nothing more.
        /// </summary>
        private bool _isShownAnalyticEventTrackedAlready;

        protected BlotterItemViewModelBase(
            IBlotterItem blotterItem,
            IBlotterTimeValueSourceFactory blotterTimeValueSourceFactory,
            IAnalyticService analyticService)
        {
            AnalyticService = analyticService;
            ItemId = blotterItem.DynamicAndNotUniqueId;
            ItemType = blotterItem.ItemType;
            AnalyticItemType = blotterItem.AnalyticItemType;
            // This view model is owned by the instance and is disposed in Dispose.
            TimeViewModel = blotterTimeValueSourceFactory.Create(blotterItem)
                .ToThreadSafeViewModel();
        }

        protected long? ItemId { get; }

        public void OnShown()
        {
            TrackShownAnalyticEventIfNeeded();
        }

        public BlotterItemType ItemType { get; }
        public IThreadSafeValueSourceViewModel<string> TimeViewModel { get; }

        private void TrackShownAnalyticEventIfNeeded()
        {
            if (_isShownAnalyticEventTrackedAlready)
            {
                return;
            }

            AnalyticService.Track(new BlotterEventShownAnalyticEvent(ItemId, AnalyticItemType));
            // The flag is set after Track, so if Track throws, the flag stays false and the next
            // OnShown tries again.
            _isShownAnalyticEventTrackedAlready = true;
        }

        public override void Dispose()
        {
            TimeViewModel.Dispose();
            base.Dispose();
        }
    }
}
