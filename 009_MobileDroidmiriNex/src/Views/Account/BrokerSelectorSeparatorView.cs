using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.ViewModels.CreateAccount;

namespace Mobile.Droid.miriNex.Views.Account;

/// <summary>
/// The line between groups of the broker picker; it shows no data.
/// </summary>
public class BrokerSelectorSeparatorView : BaseListItemView<BrokerSelectorSeparatorView, IBrokerSeparatorSelectorViewModel>
{
    public BrokerSelectorSeparatorView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
        : base(layoutInflaterHolder, dataContext, parent, templateId)
    {
    }
}
