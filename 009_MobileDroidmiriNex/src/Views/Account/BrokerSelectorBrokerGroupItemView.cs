/*
 * A list row inflated from the given template. Its only own binding is the group title, taken from
 * the view model's Title.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.CreateAccount;

namespace Mobile.Droid.miriNex.Views.Account;

/// <summary>
/// The title of a group of brokers in the broker picker.
/// </summary>
public class BrokerSelectorBrokerGroupItemView : BaseListItemView<BrokerSelectorBrokerGroupItemView, IBrokerGroupItemSelectorViewModel>
{
    public BrokerSelectorBrokerGroupItemView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
        : base(layoutInflaterHolder, dataContext, parent, templateId)
    {
    }

    /// <summary>
    /// Looked up in Content on every access instead of being cached.
    /// </summary>
    private TextView TitleTextView => Content.FindViewById<TextView>(Resource.Id.broker_selector_group_title);

    protected override void CreateBindings(BindingDescriptionSet<BrokerSelectorBrokerGroupItemView, IBrokerGroupItemSelectorViewModel> bindingSet)
    {
        // Base bindings stay in place, and the title binding is added on top.
        base.CreateBindings(bindingSet);

        bindingSet.BindText(TitleTextView, vm => vm.Title);
    }
}
