using Android.Views;
using Core.Binding;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Domain.CId.Configurations;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Infrastructure;
using Mobile.ViewModels.Apps.Invite.InvitedTraders;

namespace Mobile.Droid.miriNex.Views.Apps.Invite.InvitedTraders;

/// <summary>
/// Invited-traders tab: the page of the traders the user invited, whose link comes from the view model and is asked
/// for again each time the tab starts, as the settings tab does.
/// </summary>
public class InvitedTradersTabView : InviteBaseWebViewTabView<InvitedTradersTabViewModel>
{
    protected override void CreateBindings(View? view, BindingDescriptionSet<BaseFragment<InvitedTradersTabViewModel>, InvitedTradersTabViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);
        bindingSet
            .BindProperty(this, v => v.CurrentUrl, vm => vm.CurrentUrl, BindingMode.OneTime)
            .BindProperty(this, v => v.CurrentWebViewUrl, vm => vm.CurrentUrl, BindingMode.TwoWay);
    }

    public override void OnStart()
    {
        base.OnStart();
        RequestUrlUpdate();
    }

    protected override void RequestUrlUpdate()
    {
        CommonInfrastructureServices.UrlUpdateRequester.RequestUpdate(UrlType.InvitedTraders);
    }
}
