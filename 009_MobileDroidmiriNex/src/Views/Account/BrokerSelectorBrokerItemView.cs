/*
 * A broker row that binds the title text, gives the nested logo view its own view model, and shows
 * the logo view only while that model reports it visible.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Account.ManageAccounts;
using Mobile.ViewModels.CreateAccount;

namespace Mobile.Droid.miriNex.Views.Account;

/// <summary>
/// A broker in the broker picker: its logo and title.
/// </summary>
public class BrokerSelectorBrokerItemView : BaseListItemView<BrokerSelectorBrokerItemView, IBrokerItemSelectorViewModel>
{
    public BrokerSelectorBrokerItemView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
        : base(layoutInflaterHolder, dataContext, parent, templateId)
    {
    }

    /// <summary>
    /// Both views are looked up in Content on every access.
    /// </summary>
    private TextView BrokerTitleTextView => Content.FindViewById<TextView>(Resource.Id.broker_selector_broker_title);

    private BrokerLogoView BrokerLogoView => Content.FindViewById<BrokerLogoView>(Resource.Id.broker_selector_broker_logo);

    protected override void CreateBindings(BindingDescriptionSet<BrokerSelectorBrokerItemView, IBrokerItemSelectorViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // The logo view takes BrokerLogoViewModel as its data context and binds itself. Its
        // visibility follows IsVisible on that same model.
        bindingSet
            .BindText(BrokerTitleTextView, vm => vm.BrokerTitle)
            .BindDataContext(BrokerLogoView, vm => vm.BrokerLogoViewModel)
            .BindVisibility(BrokerLogoView, vm => vm.BrokerLogoViewModel.IsVisible);
    }
}
