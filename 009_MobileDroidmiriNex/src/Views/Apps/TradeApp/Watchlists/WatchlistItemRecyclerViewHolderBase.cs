using System;
using System.ComponentModel;
using Android.Views;
using Android.Widget;
using Core.Tools;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Watchlists;

/// <summary>
/// Base of a watchlist symbol row. It follows the binding context's data context by hand: the row
/// shows the current view model's symbol at once, listens to its changes on the main thread and
/// applies them on the UI thread, dropping updates queued for a view model it no longer shows.
/// </summary>
public abstract class WatchlistItemRecyclerViewHolderBase<TViewModel> : BaseRecyclerViewHolder<TViewModel>
    where TViewModel : class, IWatchlistSymbolViewModelBase
{
    protected WatchlistItemRecyclerViewHolderBase(View itemView, IAndroidBindingContext context) : base(itemView, context)
    {
        context.DataContextChanged += OnDataContextChangedInUIThread;
    }

    protected TViewModel? CurrentViewModel { get; private set; }

    private TextView SymbolNameTextView => FindViewById<TextView>(Resource.Id.symbolName)!;

    /// <summary>
    /// Runs the action on the UI dispatcher only if the row still shows the given view model then.
    /// </summary>
    protected void ScheduleForUIThread(TViewModel? sender, Action action)
    {
        InfrastructureServices.UIThreadDispatcher.ExecuteAsync(() =>
            {
                if (CurrentViewModel is null || !ReferenceEquals(CurrentViewModel, sender))
                    return;

                action();
            },
            GetType().Name + '.' + nameof(ScheduleForUIThread));
    }

    private void OnDataContextChangedInUIThread(object? sender, EventArgs e)
    {
        if (CurrentViewModel is not null)
        {
            var previousViewModel = CurrentViewModel;
            InfrastructureServices.MainThreadDispatcher.ExecuteAsync(() => previousViewModel.PropertyChanged -= OnDataContextPropertyChanged,
                GetType().Name + ".Unsubscribe");
        }

        CurrentViewModel = DataContext;

        if (CurrentViewModel is null)
            return;

        var newViewModel = CurrentViewModel;
        InfrastructureServices.MainThreadDispatcher.ExecuteAsync(() =>
            {
                newViewModel.PropertyChanged += OnDataContextPropertyChanged;
                // Changes made between binding and subscription are picked up here.
                ScheduleForUIThread(newViewModel, UpdatePrimaryProperties);
                ScheduleUpdateSecondaryProperties();
            },
            GetType().Name + ".Subscribe");

        UpdatePrimaryProperties();
    }

    private void OnDataContextPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        var viewModel = sender as TViewModel;
        if (e.PropertyName == nameof(IWatchlistSymbolViewModelBase.SymbolName))
            ScheduleForUIThread(viewModel, UpdatePrimaryProperties);
        else
            ScheduleUpdateSecondaryProperties();
    }

    /// <summary>
    /// What the row shows as soon as it is bound: the symbol name.
    /// </summary>
    protected virtual void UpdatePrimaryProperties()
    {
        SymbolNameTextView.Text = CurrentViewModel?.SymbolName;
    }

    /// <summary>
    /// Queues the refresh of the values a row kind shows besides the name; the base row has none.
    /// </summary>
    protected virtual void ScheduleUpdateSecondaryProperties()
    {
    }

    /// <summary>
    /// Called when the symbol's inclusion in the watchlist may have changed.
    /// </summary>
    protected virtual void OnIsIncludedIntoWatchlistUpdated()
    {
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            BindingContext.DataContextChanged -= OnDataContextChangedInUIThread;

        base.Dispose(disposing);
    }
}
