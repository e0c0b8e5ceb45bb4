/*
 * Exposes an expandable flag whose value lives in an injected bool storage rather than in the view
 * model. The setter writes to the storage, and the storage's Changed event, not the setter, raises
 * both the IsExpanded property notification and the IsExpandedChanged event. Any other writer to
 * the same storage is therefore reported too. Dispose detaches the storage handler.
 */
using System;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.ValueStorage;

namespace Mobile.ViewModels.Symbols
{
    public class ExpandableViewModel : ViewModel, IExpandableViewModel
    {
        private readonly IValueStorageBase<bool> _isExpandedStorage;

        public ExpandableViewModel(IValueStorageBase<bool> isExpandedStorage)
        {
            _isExpandedStorage = isExpandedStorage;
            _isExpandedStorage.Changed += OnIsExpandedStorageChanged;
        }

        public event Action IsExpandedChanged;

        /// <summary>
        ///     Is expanded
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpandedStorage.Value; }
            set
            {
                if (_isExpandedStorage.Value == value) return;
                // No notification is raised here; it comes back through OnIsExpandedStorageChanged
                // once the storage reports the change.
                _isExpandedStorage.Value = value;
            }
        }

        private void OnIsExpandedStorageChanged()
        {
            RaiseIsExpandedChanged();
        }


        private void RaiseIsExpandedChanged()
        {
            RaisePropertyChanged(nameof(IsExpanded));
            IsExpandedChanged.Raise();
        }

        public override void Dispose()
        {
            _isExpandedStorage.Changed -= OnIsExpandedStorageChanged;
            base.Dispose();
        }
    }
}
