/*
 * Invite-settings tab on the web-view base. It takes the view model's URL once (OneTime) and
 * writes the page URL back two-way. A refresh-URL bridge lets the page ask for a new
 * InviteSettings URL. That URL is also requested on every start and, through the base, on 401 or
 * 429 errors. Swipe locking follows the base rule.
 */
using System.Linq.Expressions;
using Android.Views;
using Android.Widget;
using Core.Binding;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Domain.CId.Configurations;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.WebView.JavaScriptBridges;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Infrastructure;
using Mobile.ViewModels;
using Mobile.ViewModels.Apps.Invite.Settings;

namespace Mobile.Droid.miriNex.Views.Apps.Invite.Settings;

public class SettingsTabView : InviteBaseWebViewTabView<ISettingsTabViewModel>
{
    private RefreshUrlJavaScriptBridge? _refreshUrlJavaScriptBridge;

    protected override void CreateBindings(View? view, BindingDescriptionSet<BaseFragment<ISettingsTabViewModel>, ISettingsTabViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);
        bindingSet
            .BindProperty(this, v => v.CurrentUrl, vm => vm.CurrentUrl, BindingMode.OneTime)
            .BindProperty(this, v => v.CurrentWebViewUrl, vm => vm.CurrentUrl, BindingMode.TwoWay);
    }

    protected override void OnLayoutCreated()
    {
        base.OnLayoutCreated();
        
        _refreshUrlJavaScriptBridge = new RefreshUrlJavaScriptBridge();
        // Page-initiated refresh requests; the handler is detached in OnLayoutDestroy before the
        // base cleanup.
        _refreshUrlJavaScriptBridge.ShouldRefreshUrl += RequestUrlUpdate;
        
        WebView.AddJavascriptInterface(_refreshUrlJavaScriptBridge, nameof(RefreshUrlJavaScriptBridge));
    }

    public override void OnStart()
    {
        base.OnStart();
        RequestUrlUpdate();
    }
    
    protected override void RequestUrlUpdate()
    {
        CommonInfrastructureServices.UrlUpdateRequester.RequestUpdate(UrlType.InviteSettings);
    }
    
    protected override void OnLayoutDestroy()
    {
        if (_refreshUrlJavaScriptBridge != null)
        {
            _refreshUrlJavaScriptBridge.ShouldRefreshUrl -= RequestUrlUpdate;
        }
        
        base.OnLayoutDestroy();
    }
}
