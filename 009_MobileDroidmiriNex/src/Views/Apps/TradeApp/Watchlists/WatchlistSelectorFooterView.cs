/*
 * Builds the footer of the watchlist selector, a view bound to a header view model whose only
 * content set here is the localized create-watchlist caption. Like the drop-down rows, it is made
 * through a factory that initializes it right after construction.
 */
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using Resources = Mobile.Droid.miriNex.Resource;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Watchlists;

public class WatchlistSelectorFooterView : BaseListItemView<WatchlistSelectorFooterView, IWatchlistHeaderViewModel>
{
    private WatchlistSelectorFooterView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId) 
        : base(layoutInflaterHolder, dataContext, parent, templateId)
    {
    }
        
    /// <summary>
    /// The private constructor plus this factory ensures Initialize runs before the view is handed
    /// out.
    /// </summary>
    public static WatchlistSelectorFooterView CreateAndInitialize(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
    {
        var view = new WatchlistSelectorFooterView(layoutInflaterHolder, dataContext, parent, templateId);
        view.Initialize();
        return view;
    }

    /// <summary>
    /// Sets the caption from the localized strings after the base localization has run.
    /// </summary>
    public override void Localize()
    {
        base.Localize();
        
        CreateWatchListTextView.Text = Mobile.LocalizedStrings.MobileStrings.CreateWatchlist;
    }

    private TextView? CreateWatchListTextView => Content.FindViewById<TextView>(Resources.Id.createWatchlistTextView);
}
