/*
 * Drag-rearrange callback for the watchlist-editing list. It refuses moves onto the footer row.
 * Once the base class reports a completed move, it forwards the drag and drop indices to the edit
 * view model on the main thread.
 */
using System;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;
using static Core.Tools.InfrastructureServices;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView.Listeners;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Watchlists;

public class EditWatchlistViewCallback : 
    DecoratedRecyclerViewRearrangeCallbackBase
{
    /// <summary>
    /// JNI constructor, used when the runtime wraps an existing Java object.
    /// </summary>
    public EditWatchlistViewCallback(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public EditWatchlistViewCallback()
    {
    }

    public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
    {
        // The footer cannot be a drop target, so dragged items stay above it.
        if (target is EditWatchlistFooterRecyclerViewHolder)
            return false;

        return true;
    }

    protected override void ReallyMoved(DecoratedRecyclerViewBase recyclerView, int dragIndex, int dropIndex)
    {
        // If the footer context is not an IEditWatchlistViewModel, vm is null and the move is
        // silently skipped.
        var vm = recyclerView.FooterDataContext as IEditWatchlistViewModel;

        // Dragging item 0 onto position 2 runs Move(0, 2); the second argument names the work for
        // the dispatcher.
        MainThreadDispatcher.ExecuteAsync(() => vm?.Move(dragIndex, dropIndex), nameof(EditWatchlistViewCallback) + "." + nameof(ReallyMoved));
    }
}
