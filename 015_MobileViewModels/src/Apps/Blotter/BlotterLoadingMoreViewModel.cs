/*
 * Works out whether a "loading more" indicator is visible: it shows only while the repository
 * reports more history and the user has scrolled to the last item. The constructor hooks three
 * events, and each handler either updates the scrolled-to-bottom flag or just asks the calculated
 * field to re-evaluate. Dispose unhooks the same three handlers before calling the base Dispose.
 */
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Blotter;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.Blotter
{
    [Export(InstanceKind.PerDependency, typeof(IBlotterLoadingMoreViewModel))]
    public class BlotterLoadingMoreViewModel : ViewModel, IBlotterLoadingMoreViewModel
    {
        private readonly IBlotterItemRepository _blotterItemRepository;
        private readonly ICalculatedField<bool> _isLoadingMoreField;
        private readonly IThreadSafeField<int> _lastShownItemIndexMutable;
        private bool _hasUserScrolledToBottom;

        public BlotterLoadingMoreViewModel(IBlotterItemRepository blotterItemRepository,
                                           IThreadSafeField<int> lastShownItemIndexMutable)
        {
            _blotterItemRepository = blotterItemRepository;
            _lastShownItemIndexMutable = lastShownItemIndexMutable;
            // The lambda reads both inputs on each evaluation, so every handler that changes the
            // flag or sees a history change must call Refresh for IsVisible to follow.
            _isLoadingMoreField = CalculatedFields.CreateCalculatedField(this, nameof(IsVisible),
                () => _blotterItemRepository.HasMoreHistory.Value && _hasUserScrolledToBottom);


            _lastShownItemIndexMutable.Changed += OnLastShownItemIndexChanged;
            _blotterItemRepository.HasMoreHistory.Invalidated += OnBlotterItemRepositoryIsLoadingMoreChanged;
            _blotterItemRepository.Items.Changed += OnBlotterItemRepositoryItemsChanged;
        }

        public bool IsVisible => _isLoadingMoreField.Value;

        private void OnLastShownItemIndexChanged()
        {
            // <=0 in case if blotter is empty
            if (_lastShownItemIndexMutable.Get() >= _blotterItemRepository.Items.Count - 1)
            {
                // Reached when the shown index is at or past the last item. For example, with 10
                // items, an index of 9 or more passes, and with no items the bound is -1. Nothing
                // here clears the flag; only an items change resets it.
                _hasUserScrolledToBottom = true;
                _isLoadingMoreField.Refresh();
            }
        }

        private void OnBlotterItemRepositoryItemsChanged()
        {
            // A changed item list may move the end of the list, so the flag starts over as false
            // until the shown index reaches the new last item.
            _hasUserScrolledToBottom = false;
            _isLoadingMoreField.Refresh();
        }

        private void OnBlotterItemRepositoryIsLoadingMoreChanged()
        {
            // A history change does not touch the scroll flag; only the combined value is
            // re-evaluated.
            _isLoadingMoreField.Refresh();
        }

        public override void Dispose()
        {
            _blotterItemRepository.HasMoreHistory.Invalidated -= OnBlotterItemRepositoryIsLoadingMoreChanged;
            _lastShownItemIndexMutable.Changed -= OnLastShownItemIndexChanged;
            _blotterItemRepository.Items.Changed -= OnBlotterItemRepositoryItemsChanged;
            base.Dispose();
        }
    }
}
