/*
 * Top-level menu view model that mirrors the main menu visibility service. IsEnabled and IsOpened
 * follow the service's main-thread events, and setting IsOpened writes the value back to the
 * service. The navigation header and the menu item collection are built lazily on the main thread
 * at background priority after construction, unless the view model has been disposed by then.
 * ShowRedCircle is true only when the menu is enabled and a new application version is available,
 * and it is refreshed by changes from either source.
 */
using System;
using System.Threading;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.ApplicationVersion;
using Mobile.ViewModels.Apps.Menu.Items;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation.Factory;

namespace Mobile.ViewModels.Apps.Menu
{
    public class MenuViewModel : ViewModel, IMenuViewModel
    {
        private readonly ICalculatedField<bool> _isEnabledField;
        private readonly IIsNewVersionAvailableValueSource _isNewVersionAvailableValueSource;
        private readonly IThreadSafeField<bool> _isOpenedField;
        private readonly IMainMenuVisibilityService _mainMenuVisibilityService;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly IMenuItemsObservableCollectionFactory _menuItemsObservableCollectionFactory;
        private readonly Func<INavigationHeaderViewModel> _navigationHeaderViewModelFactory;
        private readonly ICalculatedField<bool> _showRedCircle;

        /// <summary>
        /// Set by Dispose and checked by the deferred initialization, which can run after disposal.
        /// </summary>
        private bool _disposed;

        public MenuViewModel(
            Func<INavigationHeaderViewModel> navigationHeaderViewModelFactory,
            IMenuItemsObservableCollectionFactory menuItemsObservableCollectionFactory,
            IMainMenuVisibilityService mainMenuVisibilityService,
            IMainThreadDispatcher mainThreadDispatcher,
            IIsNewVersionAvailableValueSource isNewVersionAvailableValueSource)
        {
            _navigationHeaderViewModelFactory = navigationHeaderViewModelFactory;
            _menuItemsObservableCollectionFactory = menuItemsObservableCollectionFactory;
            _mainMenuVisibilityService = mainMenuVisibilityService;
            _mainThreadDispatcher = mainThreadDispatcher;
            _isNewVersionAvailableValueSource = isNewVersionAvailableValueSource;

            _isEnabledField = this.CreateCalculatedField(nameof(IsEnabled), () => _mainMenuVisibilityService.IsEnabled);
            // Seeded with the service's current value; the callback pushes values set through
            // IsOpened back to the service.
            _isOpenedField = this.CreateMutable(_mainMenuVisibilityService.IsOpened,
                value => { _mainMenuVisibilityService.IsOpened = value; });
            // This value depends on two sources, so both OnIsEnabledChanged and the version
            // source's invalidation refresh it.
            _showRedCircle = this.CreateCalculatedField(nameof(ShowRedCircle),
                () => _mainMenuVisibilityService.IsEnabled && _isNewVersionAvailableValueSource.Value);

            _mainMenuVisibilityService.IsOpenedChangedInMainThread += OnIsOpenedChanged;
            _mainMenuVisibilityService.IsEnabledChangedInMainThread += OnIsEnabledChanged;
            _isNewVersionAvailableValueSource.Invalidated += _showRedCircle.Refresh;

            // Header and items stay null until the queued work runs, so bindings must cope with
            // null until the property-changed notifications raised at that point arrive.
            InitLater();
        }

        public INavigationHeaderViewModel NavigationHeaderViewModel { get; private set; }

        public IUIThreadCollection<IMenuItemViewModelBase> MenuItems { get; private set; }

        public bool IsEnabled => _isEnabledField.Value;
        public bool IsOpened
        {
            get => _isOpenedField.Get();
            set => _isOpenedField.Set(value, nameof(IsOpened));
        }

        public bool ShowRedCircle => _showRedCircle.Value;

        /// <summary>
        /// Runs the subclass hook and then raises change notifications for all properties; it does
        /// not build the header or the items itself.
        /// </summary>
        public void Initialize()
        {
            InitializeInner();

            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// The work is queued with CancellationToken.None, so only the _disposed check stops it
        /// from running after Dispose.
        /// </summary>
        private void InitLater() => _mainThreadDispatcher.ExecuteAsync(() =>
        {
            if (_disposed)
                return;

            InitializeMenuIfNeeded(_navigationHeaderViewModelFactory, _menuItemsObservableCollectionFactory);
        }, "MenuViewModel", DispatcherPriority.Background, CancellationToken.None);

        /// <summary>
        /// Each part is created only while it is still null and is announced with its own
        /// property-changed notification, so a repeated call creates nothing new.
        /// </summary>
        private void InitializeMenuIfNeeded(
            Func<INavigationHeaderViewModel> navigationHeaderViewModelFactory,
            IMenuItemsObservableCollectionFactory menuItemsObservableCollectionFactory)
        {
            if (NavigationHeaderViewModel == null)
            {
                NavigationHeaderViewModel = navigationHeaderViewModelFactory();
                RaisePropertyChanged(nameof(NavigationHeaderViewModel));
            }

            if (MenuItems == null)
            {
                MenuItems = menuItemsObservableCollectionFactory.Create();
                RaisePropertyChanged(nameof(MenuItems));
            }
        }

        private void OnIsEnabledChanged()
        {
            _isEnabledField.Refresh();
            _showRedCircle.Refresh();
        }

        /// <summary>
        /// Empty hook for subclasses, called by Initialize before all properties are re-announced.
        /// </summary>
        protected virtual void InitializeInner() { }

        /// <summary>
        /// Copies the service state through the IsOpened setter, so it goes through the same
        /// mutable field as changes coming from the UI.
        /// </summary>
        private void OnIsOpenedChanged() => IsOpened = _mainMenuVisibilityService.IsOpened;

        public override void Dispose()
        {
            // Set first so that any deferred initialization still queued is skipped.
            _disposed = true;

            _mainMenuVisibilityService.IsOpenedChangedInMainThread -= OnIsOpenedChanged;
            _mainMenuVisibilityService.IsEnabledChangedInMainThread -= OnIsEnabledChanged;
            _isNewVersionAvailableValueSource.Invalidated -= _showRedCircle.Refresh;

            _isOpenedField.Dispose();

            // Null-conditional because disposal can happen before the deferred initialization has
            // created these objects.
            NavigationHeaderViewModel?.Dispose();
            MenuItems?.Dispose();

            base.Dispose();
        }
    }
}
