/*
 * Copies the toolbar items of the top screen, as reported by the top-view-model service, into one
 * bound collection. Each time the top changes, the handler moves its ToolbarItemsChanged
 * subscription to the new screen when that screen raises the event, and then copies the items
 * again. A ToolbarItemsChanged event triggers the same copy. Every copy clears and refills the
 * collection rather than comparing old and new items.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Controls.ActionBar;

/// <summary>
/// The toolbar items of the screen on top (overlays aside): the selected tab's items on a tabbed screen, else the
/// screen's own; they follow the top screen, its selected tab and the items' change event.
/// </summary>
[Export(InstanceKind.Transient, typeof(ITopRightButtonsViewModel))]
public class TopRightButtonsViewModel : ViewModel, ITopRightButtonsViewModel
{
    private readonly ObservableCollection<IToolbarItemViewModel> _items = new();
    private readonly ITopViewModelService _topViewModelService;
    /// <summary>
    /// The screen currently subscribed for item changes; null when the top screen does not
    /// implement INotifyToolbarItemsChanged.
    /// </summary>
    private INotifyToolbarItemsChanged _itemsSource;

    public TopRightButtonsViewModel(ITopViewModelService topViewModelService)
    {
        _topViewModelService = topViewModelService;
        TabToolbarItemViewModelUIThreadCollection = _items.AsUIThreadCollection();
        _topViewModelService.TabOrNavigatableViewModelChanged += OnTopChanged;
        // Runs the handler once, so the collection is filled before the first change event
        // arrives.
        OnTopChanged(null, _topViewModelService.TabOrNavigatableViewModelExceptOverlays);
    }

    public UIThreadCollection<IToolbarItemViewModel> TabToolbarItemViewModelUIThreadCollection { get; }

    private void OnTopChanged(object previous, object current)
    {
        if (_itemsSource != null)
        {
            _itemsSource.ToolbarItemsChanged -= Refresh;
        }

        _itemsSource = current as INotifyToolbarItemsChanged;
        if (_itemsSource != null)
        {
            _itemsSource.ToolbarItemsChanged += Refresh;
        }

        // Refreshes even when the new top raises no change event, so its items, or an empty list,
        // replace the old screen's items.
        Refresh();
    }

    private void Refresh()
    {
        // A tab is tested before a plain screen, so a view model that is both shows its tab items.
        IReadOnlyCollection<IToolbarItemViewModel> items = _topViewModelService.TabOrNavigatableViewModelExceptOverlays switch
        {
            ITabViewModel tab => tab.TabToolbarItemViewModelCollection,
            IScreenWithToolbar screen => screen.ToolbarItems,
            _ => null
        };
        _items.Clear();
        foreach (var item in items ?? [])
        {
            _items.Add(item);
        }
    }

    public override void Dispose()
    {
        _topViewModelService.TabOrNavigatableViewModelChanged -= OnTopChanged;
        if (_itemsSource != null)
        {
            _itemsSource.ToolbarItemsChanged -= Refresh;
        }

        base.Dispose();
    }
}
