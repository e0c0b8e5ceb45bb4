/*
 * List row for editing a watchlist. It shows a drag handle that starts an ItemTouchHelper drag
 * when pressed, and a checkbox whose click toggles whether the symbol is included. Handlers are
 * added on attach and removed on detach, so a recycled holder does not stack subscriptions across
 * attach cycles. The checkbox is refreshed on the UI thread whenever the base class schedules its
 * secondary-property update. The ItemTouchHelper comes from the owning fragment.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Infrastructure;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using MotionEventActions = Android.Views.MotionEventActions;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Watchlists;

public class EditWatchlistItemRecyclerViewHolder
    : WatchlistItemRecyclerViewHolderBase<IEditWatchlistSymbolViewModel>
{
    /// <summary>
    /// Shared helper passed in by the fragment; StartDrag works because this is the same instance
    /// attached to the RecyclerView.
    /// </summary>
    private readonly ItemTouchHelper _itemTouchHelper;

    public EditWatchlistItemRecyclerViewHolder(View itemView, IAndroidBindingContext context, ItemTouchHelper itemTouchHelper)
        : base(itemView, context)
    {
        _itemTouchHelper = itemTouchHelper;
    }

    private void OnIsIncludedClick(object sender, EventArgs e)
    {
        // A local copy lets the null check and the command call use the same view model; a click
        // on an unbound holder is ignored.
        var vm = CurrentViewModel;
        if (vm == null)
            return;

        // The click only issues the toggle; Checked is later set from IsIncluded in
        // OnIsIncludedIntoWatchlistUpdated.
        vm.IncludableSymbolViewModel.ToggleIsIncludedCommand.Execute();
    }

    public override void OnAttachedToWindow()
    {
        base.OnAttachedToWindow();
            
        // The handle is made visible on every attach, in the same step that hooks the touch
        // handler.
        DragAndDropImageView.Visibility = ViewStates.Visible;
        DragAndDropImageView.Touch += OnDragAndDropImageTouch;
        IsIncludedIntoWatchlistCheckBox.Click += OnIsIncludedClick;
    }

    private void OnDragAndDropImageTouch(object? sender, View.TouchEventArgs e)
    {
        // Only the Down action starts the drag; other actions of the gesture are ignored here.
        if (e.Event?.Action == MotionEventActions.Down)
            _itemTouchHelper.StartDrag(this);
    }

    public override void OnDetachedFromWindow()
    {
        // Unsubscribes before the base detach, the reverse of the attach order.
        DragAndDropImageView.Touch -= OnDragAndDropImageTouch;
        IsIncludedIntoWatchlistCheckBox.Click -= OnIsIncludedClick;
        base.OnDetachedFromWindow();
    }

        
    protected override void ScheduleUpdateSecondaryProperties()
    {
        base.ScheduleUpdateSecondaryProperties();

        // Adds a checkbox refresh for the current view model, queued on the UI thread, to the base
        // class's scheduled updates.
        ScheduleForUIThread(CurrentViewModel, OnIsIncludedIntoWatchlistUpdated);
    }

    protected override void OnIsIncludedIntoWatchlistUpdated()
    {
        base.OnIsIncludedIntoWatchlistUpdated();

        // A holder without a view model shows the box unchecked.
        IsIncludedIntoWatchlistCheckBox.Checked = CurrentViewModel?.IncludableSymbolViewModel.IsIncluded ?? false;
    }

    private ImageView DragAndDropImageView => FindViewById<ImageView>(Resource.Id.drag_and_drop_image_view)!;

    private CheckBox IsIncludedIntoWatchlistCheckBox => FindViewById<CheckBox>(Resource.Id.check_box_is_included)!;
}
