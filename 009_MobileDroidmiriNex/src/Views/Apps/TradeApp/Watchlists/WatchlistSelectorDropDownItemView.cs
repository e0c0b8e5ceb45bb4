/*
 * Builds one row of the watchlist drop-down selector and binds it to a watchlist view model. The
 * name text follows the model, and a remove icon is shown only for removable watchlists and is
 * wired to the remove command. A long press on the row content runs the edit command. Instances
 * come only from the static factory, which runs Initialize right after construction.
 */
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using Core.Binding.BindingContext;
using Resources = Mobile.Droid.miriNex.Resource;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Watchlists;

public class WatchlistSelectorDropDownItemView : BaseListItemView<WatchlistSelectorDropDownItemView, IWatchlistViewModel>
{
    private WatchlistSelectorDropDownItemView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId) 
        : base(layoutInflaterHolder, dataContext, parent, templateId)
    {
    }
        
    /// <summary>
    /// The constructor is private, so this is the only way to get a view, and it always returns one
    /// already initialized.
    /// </summary>
    public static WatchlistSelectorDropDownItemView CreateAndInitialize(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
    {
        var view = new WatchlistSelectorDropDownItemView(layoutInflaterHolder, dataContext, parent, templateId);
        view.Initialize();
        return view;
    }

    protected override void CreateBindings(BindingDescriptionSet<WatchlistSelectorDropDownItemView, IWatchlistViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // The remove icon's visibility follows IsRemovable, and its click and enabled state follow
        // the remove command.
        bindingSet
            .BindText(NameTextView, vm => vm.Name)
            .BindVisibility(RemoveButton, vm => vm.IsRemovable)
            .BindClickAndEnability(RemoveButton, vm => vm.RemoveWatchlistCommand)
            .BindLongClick(Content, vm => vm.EditWatchlistCommand);
    }

    /// <summary>
    /// Both views are looked up in Content on every access rather than cached.
    /// </summary>
    private ImageView? RemoveButton => Content.FindViewById<ImageView>(Resources.Id.removeButton);
        
    private TextView? NameTextView => Content.FindViewById<TextView>(Resources.Id.nameTextView);
}
