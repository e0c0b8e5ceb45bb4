/*
 * Header row for the watchlist list. It binds add and edit buttons to the header view model's
 * commands. It binds a combo box to the list of watchlists and the selected one, with a footer
 * that runs the create-watchlist command. The combo box adapter gets separate creators for its
 * footer, dropdown rows and selected item. Attach, detach and recycle events are logged.
 */
using Core.Binding.BindingContext;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.ComboBoxes;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Watchlists;

public class WatchlistHeaderRecyclerViewHolder
    : BaseRecyclerViewHolder<IWatchlistHeaderViewModel>
{
    /// <summary>
    /// One static logger is shared by every header holder.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(WatchlistHeaderRecyclerViewHolder));

    /// <summary>
    /// The three views are looked up by id on each access; the null-forgiving operators assume the
    /// header layout contains them.
    /// </summary>
    private ComboBoxWithFooter WatchListItemsSpinner => FindViewById<ComboBoxWithFooter>(Resource.Id.watchlist_items_spinner)!;
    private ImageButton AddButton => FindViewById<ImageButton>(Resource.Id.add_watchlist_button)!;
    private ImageButton EditButton => FindViewById<ImageButton>(Resource.Id.edit_watchlist_button)!;

    public WatchlistHeaderRecyclerViewHolder(View itemView, IAndroidBindingContext context)
        : base(itemView, context)
    {
    }

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IWatchlistHeaderViewModel>, IWatchlistHeaderViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet.BindClickAndEnability(AddButton, vm => vm.AddSymbolsCommand);
        // The edit-button binding returns the set, which then binds the combo box. Its lambdas
        // supply Watchlists, SelectedWatchlist, the view model itself and CreateWatchlistCommand.
        bindingSet.BindClickAndEnability(EditButton, vm => vm.EditSymbolsCommand).BindComboBoxWithFooter(WatchListItemsSpinner, vm => vm.Watchlists, vm => vm.SelectedWatchlist, vm => vm, vm => vm.CreateWatchlistCommand);

        // Configured after binding. Each creator builds one kind of view: the footer below the
        // dropdown, each dropdown row, and the collapsed selected item.
        WatchListItemsSpinner.Adapter
            .SetFooterViewCreator(WatchlistSelectorFooterView.CreateAndInitialize)
            .SetDropdownItemViewCreator(WatchlistSelectorDropDownItemView.CreateAndInitialize)
            .SetSelectedItemViewCreator(WatchlistSelectorSelectedItemView.CreateAndInitialize);
    }

    public override void OnAttachedToWindow()
    {
        base.OnAttachedToWindow();
        // The message is logged after the base attach work has finished.
        _logger.Info("Attached to window");
    }

    public override void OnDetachedFromWindow()
    {
        base.OnDetachedFromWindow();
        // Logged after the base detach, matching the attach order.
        _logger.Info("Detached from window");
    }

    public override void OnViewRecycled()
    {
        base.OnViewRecycled();
        // The log line marks each time the holder is returned to the pool for reuse.
        _logger.Info("Recycled");
    }
}
