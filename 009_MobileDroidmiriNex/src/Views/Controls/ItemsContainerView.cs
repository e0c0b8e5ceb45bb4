/*
 * Inflates its layout immediately, so the container already exists when ItemsSource is first set.
 * Subclasses name the container through ContainerId and build one child per item in AddItemView.
 * Every change to an observable source, whatever its action, clears and rebuilds all children.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using Android.Content;
using Android.Util;
using Android.Widget;
using Mobile.Droid.Infrastructure.Views;

namespace Mobile.Droid.miriNex.Views.Controls;

/// <summary>
/// A bindable view that shows one child view per item of a collection in a container of its layout;
/// the children are rebuilt when the collection changes.
/// </summary>
public abstract class ItemsContainerView<TView, TViewModel, TItem> : BindableView<TView, TViewModel>
    where TView : ItemsContainerView<TView, TViewModel, TItem>
    where TViewModel : class
{
    private IReadOnlyList<TItem> _items;

    protected ItemsContainerView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected override InflatePriority InflatePriority => InflatePriority.Now;

    protected abstract int ContainerId { get; }

    protected IReadOnlyList<TItem> ItemsSource
    {
        get => _items;
        set
        {
            // Setting the same instance again does nothing. Changes to a non-observable list show
            // only after a different instance is set.
            if (ReferenceEquals(_items, value))
            {
                return;
            }

            // The old collection is unsubscribed, so its changes no longer rebuild this view.
            if (_items is INotifyCollectionChanged oldItems)
            {
                oldItems.CollectionChanged -= OnItemsChanged;
            }

            _items = value;

            if (_items is INotifyCollectionChanged newItems)
            {
                newItems.CollectionChanged += OnItemsChanged;
            }

            RebuildItems();
        }
    }

    protected abstract void AddItemView(LinearLayout container, TItem item);

    private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => RebuildItems();

    private void RebuildItems()
    {
        // If the container cannot be found, the items and the subscription are kept but nothing is
        // shown.
        if (FindViewById<LinearLayout>(ContainerId) is not { } container)
        {
            return;
        }

        // The container is cleared before the null check, so setting null empties it.
        container.RemoveAllViews();
        if (_items is null)
        {
            return;
        }

        foreach (TItem item in _items)
        {
            AddItemView(container, item);
        }
    }

    protected override void Dispose(bool disposing)
    {
        // Only an observable source is unsubscribed and dropped here.
        if (disposing && _items is INotifyCollectionChanged items)
        {
            items.CollectionChanged -= OnItemsChanged;
            _items = null;
        }

        base.Dispose(disposing);
    }
}
