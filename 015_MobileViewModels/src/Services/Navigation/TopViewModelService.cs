/*
 * Update is the one place where all properties are worked out again: it reads the back stack,
 * hooks each item's ViewModelCreated anew, finds the top item and the top item that is not an
 * overlay, follows the tabbed page among them, and raises each event whose value differs from
 * before. It runs from the constructor, on back stack changes, when an item's view model is
 * created, and when the followed tabbed page changes its selected tab. Dispose releases all of
 * these subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services.Navigation.BackStack;

namespace Mobile.ViewModels.Services.Navigation
{
    /// <summary>
    /// Follows the main-thread back stack, the creation of each item's view model and the tab
    /// selection of the top tabbed screen, and raises each event only when its value changed.
    /// </summary>
    [Export(InstanceKind.SingleInstance, typeof(ITopViewModelService))]
    public class TopViewModelService : ITopViewModelService, IDisposable
    {
        private readonly IMainThreadBackStack _mainThreadBackStack;
        /// <summary>
        /// Items whose ViewModelCreated is hooked, kept so the handler can be removed even after an
        /// item has left the back stack.
        /// </summary>
        private readonly List<IBackStackItem> _subscribedItems = new List<IBackStackItem>();
        /// <summary>
        /// At most one tabbed page is followed: the view model of the top item that is not an
        /// overlay.
        /// </summary>
        private ITabbedPageViewModel _subscribedTabbedPage;

        public TopViewModelService(IMainThreadBackStack mainThreadBackStack)
        {
            _mainThreadBackStack = mainThreadBackStack;
            ((INotifyCollectionChanged)_mainThreadBackStack.MainThreadBackStack).CollectionChanged += OnBackStackChanged;
            // Sets all properties at construction; no handler can be attached yet, so events
            // raised here reach nobody.
            Update();
        }

        public INavigatableViewModel NavigatableViewModel { get; private set; }

        public Type TypeOfNavigatableViewModel { get; private set; }

        public INavigatableViewModel NavigatableViewModelExceptOverlays { get; private set; }

        public Type TypeOfNavigatableViewModelExceptOverlays { get; private set; }

        public ITabViewModel MainThreadCurrentTabViewModel { get; private set; }

        public object TabOrNavigatableViewModelExceptOverlays { get; private set; }

        public event Action TypeOfNavigatableViewModelChanged;

        public event Action NavigatableViewModelExceptOverlaysChanged;

        public event Action TypeOfNavigatableViewModelExceptOverlaysChanged;

        public event Action<object, object> TabOrNavigatableViewModelChanged;

        public void Dispose()
        {
            ((INotifyCollectionChanged)_mainThreadBackStack.MainThreadBackStack).CollectionChanged -= OnBackStackChanged;
            // After these calls no item, page or back stack change can run Update again.
            UnsubscribeItems();
            SubscribeTabbedPage(null);
        }

        /// <summary>
        /// Decided from ViewModelType, so an item counts as an overlay even before its view model
        /// is created.
        /// </summary>
        private static bool IsOverlay(IBackStackItem item)
        {
            return typeof(IDialogViewModel).IsAssignableFrom(item.ViewModelType) || typeof(IBottomSheetViewModel).IsAssignableFrom(item.ViewModelType);
        }

        /// <summary>
        /// Any kind of back stack change leads to a full recomputation; the event arguments are not
        /// used.
        /// </summary>
        private void OnBackStackChanged(object sender, NotifyCollectionChangedEventArgs e) => Update();

        private void UnsubscribeItems()
        {
            foreach (var item in _subscribedItems)
            {
                item.ViewModelCreated -= Update;
            }

            _subscribedItems.Clear();
        }

        private void SubscribeTabbedPage(ITabbedPageViewModel tabbedPage)
        {
            // Same page, or null again: returns so the handler is never hooked twice.
            if (_subscribedTabbedPage == tabbedPage)
            {
                return;
            }

            if (_subscribedTabbedPage != null)
            {
                _subscribedTabbedPage.SelectedTabViewModelChanged -= Update;
            }

            _subscribedTabbedPage = tabbedPage;
            if (_subscribedTabbedPage != null)
            {
                _subscribedTabbedPage.SelectedTabViewModelChanged += Update;
            }
        }

        private void Update()
        {
            // A copy, so every later step in this run works on one fixed list.
            var items = _mainThreadBackStack.MainThreadBackStack.ToList();
            // Dropping every hook and hooking each current item again leaves exactly one handler
            // per item, however often Update runs, and lets removed items no longer trigger it.
            UnsubscribeItems();
            foreach (var item in items)
            {
                // An item on the stack before its view model exists gives null for it here; the
                // later ViewModelCreated runs Update again to pick it up.
                item.ViewModelCreated += Update;
                _subscribedItems.Add(item);
            }

            var top = items.LastOrDefault();
            // Example: stack [A, B, dialog D] gives top D and this B; a stack of overlays only
            // gives null.
            var topExceptOverlays = items.LastOrDefault(item => !IsOverlay(item));
            // Null when that view model is missing or not tabbed; the call below then drops any
            // old page subscription.
            var tabbedPage = topExceptOverlays?.ViewModel as ITabbedPageViewModel;
            SubscribeTabbedPage(tabbedPage);

            // Old values are taken before assignment so each check below compares old with new.
            var previousType = TypeOfNavigatableViewModel;
            var previousExceptOverlays = NavigatableViewModelExceptOverlays;
            var previousTypeExceptOverlays = TypeOfNavigatableViewModelExceptOverlays;
            var previousTabOrNavigatable = TabOrNavigatableViewModelExceptOverlays;

            NavigatableViewModel = top?.ViewModel;
            TypeOfNavigatableViewModel = top?.ViewModelType;
            NavigatableViewModelExceptOverlays = topExceptOverlays?.ViewModel;
            TypeOfNavigatableViewModelExceptOverlays = topExceptOverlays?.ViewModelType;
            MainThreadCurrentTabViewModel = tabbedPage?.SelectedTabViewModel;
            // Example: a tabbed top screen with a selected tab gives that tab; otherwise this is
            // the screen's own view model.
            TabOrNavigatableViewModelExceptOverlays = (object)MainThreadCurrentTabViewModel ?? NavigatableViewModelExceptOverlays;

            // Events are raised only after all properties are set, so handlers read a consistent
            // state. No event exists for NavigatableViewModel alone: a new instance of the same
            // type on top raises nothing here.
            if (previousType != TypeOfNavigatableViewModel)
            {
                TypeOfNavigatableViewModelChanged.Raise();
            }

            if (previousExceptOverlays != NavigatableViewModelExceptOverlays)
            {
                NavigatableViewModelExceptOverlaysChanged.Raise();
            }

            if (previousTypeExceptOverlays != TypeOfNavigatableViewModelExceptOverlays)
            {
                TypeOfNavigatableViewModelExceptOverlaysChanged.Raise();
            }

            if (previousTabOrNavigatable != TabOrNavigatableViewModelExceptOverlays)
            {
                // The one event that carries values, old first and new second.
                TabOrNavigatableViewModelChanged?.Invoke(previousTabOrNavigatable, TabOrNavigatableViewModelExceptOverlays);
            }
        }
    }
}
