/*
 * Drives the drawer menu without a binding set. It subscribes by hand to the menu view model's
 * PropertyChanged and to its items collection, and rebuilds the header's data context and the item
 * list from them. Nothing is drawn until InflateOnDemand has inflated the layout. Before that,
 * RebuildItems returns at once, and the first inflate catches up on whatever data context and
 * items exist by then. Property changes are posted to the view's message queue before being
 * handled, so the rebuild runs on the UI thread after the change has been raised.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Mobile.ViewModels.Apps.Menu;
using Mobile.ViewModels.Apps.Menu.Items;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.Droid.miriNex.Views.Main;

/// <summary>
/// The main menu in the drawer. Its layout is inflated on demand (the first time the menu opens or
/// the first quote arrives), then it shows the menu view model's header and lists its visible items by
/// title; a tap runs the item's command and closes the menu. The header and items, which the view model
/// makes after it is bound, follow its property changes.
/// </summary>
[Register("ctrader.MenuNavigationView")]
public class MenuNavigationView : FrameLayout
{
    private IMenuViewModel _dataContext;
    /// <summary>
    /// The collection currently subscribed to. It is kept separately so its handler can be removed
    /// when MenuItems is replaced or the data context changes.
    /// </summary>
    private IUIThreadCollection<IMenuItemViewModelBase> _items;

    public MenuNavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public bool IsLayoutInflated { get; private set; }

    public IMenuViewModel DataContext
    {
        get => _dataContext;
        set
        {
            // Reassigning the same view model does nothing, so its handler is never added twice.
            if (ReferenceEquals(_dataContext, value))
            {
                return;
            }

            if (_dataContext is not null)
            {
                _dataContext.PropertyChanged -= OnDataContextPropertyChanged;
            }

            _dataContext = value;
            if (_dataContext is not null)
            {
                _dataContext.PropertyChanged += OnDataContextPropertyChanged;
            }

            // Resets the items for the new view model even when it is null, which clears them.
            SetItems(value?.MenuItems);
        }
    }

    private LinearLayout ItemsContainer => FindViewById<LinearLayout>(Resource.Id.mainMenuItemsContainer);

    private NavigationHeaderView HeaderView => FindViewById<NavigationHeaderView>(Resource.Id.navigationHeaderView);

    /// <summary>
    /// Post also defers reading MenuItems, so the handler sees the value that is current when it
    /// runs.
    /// </summary>
    private void OnDataContextPropertyChanged(object sender, PropertyChangedEventArgs e) => Post(() =>
    {
        if (e.PropertyName == nameof(IMenuViewModel.MenuItems))
        {
            SetItems(_dataContext?.MenuItems);
        }
        else if (e.PropertyName == nameof(IMenuViewModel.NavigationHeaderViewModel))
        {
            // A new header model only needs RebuildItems, which also sets the header's data
            // context.
            RebuildItems();
        }
    });

    public void InflateOnDemand()
    {
        if (IsLayoutInflated)
        {
            return;
        }

        // Passing true attaches the inflated layout to this view, so the container and header can
        // be found with FindViewById.
        LayoutInflater.From(Context)?.Inflate(Resource.Layout.main_menu_view, this, true);
        // Set before RebuildItems, whose guard would otherwise return at once.
        IsLayoutInflated = true;
        RebuildItems();
    }

    private void SetItems(IUIThreadCollection<IMenuItemViewModelBase> items)
    {
        if (_items is not null)
        {
            _items.CollectionChanged -= OnItemsChanged;
        }

        _items = items;

        if (_items is not null)
        {
            _items.CollectionChanged += OnItemsChanged;
        }

        RebuildItems();
    }

    private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => RebuildItems();

    private void RebuildItems()
    {
        // Also returns when the layout has no items container.
        if (!IsLayoutInflated || ItemsContainer is not { } container)
        {
            return;
        }

        // The header gets null unless the header model is the concrete NavigationHeaderViewModel
        // that the header view binds to.
        HeaderView.DataContext = _dataContext?.NavigationHeaderViewModel as NavigationHeaderViewModel;

        container.RemoveAllViews();
        if (_items is null)
        {
            return;
        }

        // Hidden items are skipped. IsVisible is read only here, so a change to it shows at the
        // next rebuild.
        foreach (IMenuItemViewModelBase item in _items)
        {
            if (!item.IsVisible)
            {
                continue;
            }

            var itemView = new TextView(Context) { Text = item.Title };
            // Each closure captures its own item, so a tap runs that item's command.
            itemView.Click += (_, _) => OnItemClicked(item);
            container.AddView(itemView);
        }
    }

    private void OnItemClicked(IMenuItemViewModelBase item)
    {
        if (item.Command?.CanExecute() == true)
        {
            item.Command.Execute();
        }

        if (_dataContext is not null)
        {
            // The menu closes even when the command is null or cannot run.
            _dataContext.IsOpened = false;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Clearing DataContext removes the PropertyChanged handler and, through
            // SetItems(null), the collection handler.
            DataContext = null;
        }

        base.Dispose(disposing);
    }
}
