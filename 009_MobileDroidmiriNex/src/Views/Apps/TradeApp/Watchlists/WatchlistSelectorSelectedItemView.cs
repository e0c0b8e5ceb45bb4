/*
 * Shows the name of the currently selected watchlist in the watchlist picker. The constructor is
 * private, so every instance comes from CreateAndInitialize, which builds the view and then calls
 * Initialize before returning it.
 */
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using Core.Binding.BindingContext;
using Resources = Mobile.Droid.miriNex.Resource;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Watchlists;

/// <summary>
/// The watchlist picker's closed state: the selected watchlist's name.
/// </summary>
public class WatchlistSelectorSelectedItemView : BaseListItemView<WatchlistSelectorSelectedItemView, IWatchlistViewModel>
{
    /// <summary>
    /// Private so that no caller can get an instance that has skipped Initialize.
    /// </summary>
    private WatchlistSelectorSelectedItemView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
        : base(layoutInflaterHolder, dataContext, parent, templateId)
    {
    }

    /// <summary>
    /// Callers receive the view only after Initialize has run on it.
    /// </summary>
    public static WatchlistSelectorSelectedItemView CreateAndInitialize(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
    {
        var view = new WatchlistSelectorSelectedItemView(layoutInflaterHolder, dataContext, parent, templateId);
        view.Initialize();
        return view;
    }

    protected override void CreateBindings(BindingDescriptionSet<WatchlistSelectorSelectedItemView, IWatchlistViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // The text follows the bound watchlist's Name and changes when it changes.
        bindingSet.BindText(NameTextView, vm => vm.Name);
    }

    /// <summary>
    /// Nullable because the lookup is made in Content and the ID may not be found there.
    /// </summary>
    private TextView? NameTextView => Content.FindViewById<TextView>(Resources.Id.nameTextView);
}
