/*
 * Partners tab built on the invite web-view base. CurrentUrl takes the view model's URL once,
 * while the page's own URL is written back to the view model two-way. It adds bridges for scroll
 * state, URL refresh and general mobile messaging, and it requests a PartnersIndex URL update on
 * start and whenever the page or an HTTP error asks for one. While resumed, tab swiping starts
 * locked and is re-decided on each swipe from the page's reported scroll state.
 */
using System;
using System.Linq.Expressions;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Core.Binding;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Domain.CId.Configurations;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.Droid.miriNex.Views.GestureRecognizers;
using Mobile.Droid.miriNex.Views.WebView;
using Mobile.Droid.miriNex.Views.WebView.JavaScriptBridges;
using Mobile.Infrastructure;
using Mobile.ViewModels.Controls.WebView;
using Mobile.ViewModels;
using Mobile.ViewModels.Apps.Invite.Partner;
using Mobile.ViewModels.Base.Tabs;
using Mobile.Views.Enums;

namespace Mobile.Droid.miriNex.Views.Apps.Invite.Partner
{
	public class PartnerTabView : InviteBaseWebViewTabView<IPartnerTabViewModel>
	{
        private RefreshUrlJavaScriptBridge? _refreshUrlJavaScriptBridge;
        
        private PartnersScrollStateJavaScriptBridge? _partnerScrollStateBridge;

        protected override void CreateBindings(View? view, BindingDescriptionSet<BaseFragment<IPartnerTabViewModel>, IPartnerTabViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);
            bindingSet
                .BindProperty(this, v => v.CurrentUrl, vm => vm.CurrentUrl, BindingMode.OneTime)
                .BindProperty(this, v => v.CurrentWebViewUrl, vm => vm.CurrentUrl, BindingMode.TwoWay);
        }

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            // Kept in a field because SetIsSwipeLocked reads its CurrentScrollState on each swipe.
            _partnerScrollStateBridge = new PartnersScrollStateJavaScriptBridge();
            WebView.AddJavascriptInterface(_partnerScrollStateBridge, nameof(PartnersScrollStateJavaScriptBridge));
            
            _refreshUrlJavaScriptBridge = new RefreshUrlJavaScriptBridge();
            // Lets the page ask for a new URL; unsubscribed in OnLayoutDestroy.
            _refreshUrlJavaScriptBridge.ShouldRefreshUrl += RequestUrlUpdate;
            
            WebView.AddJavascriptInterface(_refreshUrlJavaScriptBridge, nameof(RefreshUrlJavaScriptBridge));
            WebView.AddJavascriptInterface(new MobileWebViewJavaScriptBridge(WebView), nameof(MobileWebViewJavaScriptBridge));
        }
        
        public override void OnStart()
        {
            base.OnStart();
            // Runs on every start, so a fresh URL is requested each time the tab becomes visible.
            RequestUrlUpdate();
        }
        
        protected override void RequestUrlUpdate()
        {
            CommonInfrastructureServices.UrlUpdateRequester.RequestUpdate(UrlType.PartnersIndex);
        }
        
        protected override void OnLayoutResume()
        {
            base.OnLayoutResume();
            // Tab swiping stays locked while this tab is resumed until a swipe decides otherwise;
            // OnLayoutDestroy unlocks it again.
            SetHorizontalSwipeLocked(true);
        }
        
        protected override void OnLayoutDestroy()
        {
            if (_refreshUrlJavaScriptBridge != null)
            {
                _refreshUrlJavaScriptBridge.ShouldRefreshUrl -= RequestUrlUpdate;
            }
            
            SetHorizontalSwipeLocked(false);
            
            base.OnLayoutDestroy();
        }

        /// <summary>
        /// Returns before the bridge exists and locks on vertical swipes. Otherwise: Start with
        /// Left locks and Start with Right unlocks; End with Right locks and End with Left unlocks;
        /// Both always locks and None always unlocks. Any other scroll-state value throws.
        /// </summary>
        protected override void SetIsSwipeLocked(SwipeDirection direction)
        {
            if (_partnerScrollStateBridge == null)
            {
                return;
            }

            if (direction is SwipeDirection.Down or SwipeDirection.Up)
            {
                SetHorizontalSwipeLocked(true);
                return;
            }
            
            var isLocked = _partnerScrollStateBridge.CurrentScrollState switch
            {
                WebViewScrollState.Start => direction == SwipeDirection.Left,
                WebViewScrollState.End => direction == SwipeDirection.Right,
                WebViewScrollState.Both => true,
                WebViewScrollState.None => false,
                _ => throw new ArgumentOutOfRangeException($"Invalid enum value {_partnerScrollStateBridge.CurrentScrollState} " +
                                                           $"for {nameof(WebViewScrollState)}")
            };
            
            SetHorizontalSwipeLocked(isLocked);
        }
    }
}
