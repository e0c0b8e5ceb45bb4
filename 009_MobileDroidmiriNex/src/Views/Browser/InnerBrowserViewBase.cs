/*
 * Base full-screen fragment that hosts an in-app WebView whose back navigation is driven by the
 * view model. On layout creation it turns on JavaScript and DOM storage and turns off the app
 * cache. It then installs a web view client from the overridable CreateWebViewClient factory, a
 * file-chooser chrome client and a JavaScript bridge. Visited-history events from the client and
 * back requests from the view model both recompute CanGoBack, which is bound to the view model. A
 * back request steps the WebView back only when that recomputed value is true.
 */
using System;
using Android.OS;
using Android.Views;
using Core.Tools;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.Droid.miriNex.Views.WebView;
using Mobile.Droid.miriNex.Views.WebView.JavaScriptBridges;
using Core.Binding.Interaction;
using Core.Binding.BindingContext;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.WebView;

namespace Mobile.Droid.miriNex.Views.Browser
{
    public abstract class InnerBrowserViewBase<TViewModel> : BaseFullScreenFragment<TViewModel>
        where TViewModel : class, INavigatableViewModel, IWebViewContainer
    {
        /// <summary>
        /// Assigned in OnLayoutCreated and null before that, a case UpdateCanGoBack checks for.
        /// </summary>
        protected CommonWebViewClient WebViewClient;

        private bool _canGoBack;

        protected override int LayoutId => Resource.Layout.viewmerge_inner_browser;

        /// <summary>
        /// Subclasses return false to keep the page's own background instead of the theme's primary
        /// background color.
        /// </summary>
        protected virtual bool OverrideBackgroundColor => true;

        public event EventHandler CanGoBackChanged;

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            WebView.Settings.JavaScriptEnabled = true;
            WebView.Settings.DomStorageEnabled = true;

            WebView.Settings.SetAppCacheEnabled(false);

            // The factory runs before the history handler is subscribed, so a subclass's
            // replacement client gets the same subscription.
            WebViewClient = CreateWebViewClient();
            WebViewClient.VisitedHistoryUpdated += OnVisitedHistoryUpdated;

            WebView.SetWebViewClient(WebViewClient);
            WebView.SetWebChromeClient(new FileChooseSupportWebChromeClient());

            // The bridge is registered under its own type name, which is the name page scripts use
            // to reach it.
            WebView.AddJavascriptInterface(new NavigateToExternalBrowserJavaScriptBridge(),
                                           nameof(NavigateToExternalBrowserJavaScriptBridge));
        }

        protected override void OnLayoutResume()
        {
            base.OnLayoutResume();

            if (OverrideBackgroundColor)
            {
                WebView.SetBackgroundColorIfPossibleByGettingColorFromResources(Resource.Color.common_background_primary,
                                                                                Resource.Color.common_background_primary_dark);
            }
        }


        protected virtual CommonWebViewClient CreateWebViewClient()
        {
            return new CommonWebViewClient();
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<TViewModel>, TViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindProperty(this, v => v.CanGoBack, vm => vm.CanGoBack);
            bindingSet.BindViewInteraction(this, v => v.OnBackPressed(), vm => vm.GoBackViewInteraction);
        }

        protected virtual void OnVisitedHistoryUpdated(string url)
        {
            UpdateCanGoBack();
        }

        /// <summary>
        /// Ignored until the layout is inflated. CanGoBack is recomputed before stepping back, so a
        /// stale true cannot move the WebView back past the root page. It is recomputed again
        /// afterwards to reflect the new position.
        /// </summary>
        private void OnBackPressed()
        {
            if (!IsLayoutInflated)
            {
                return;
            }

            if (!UpdateCanGoBack())
            {
                return;
            }

            WebView.GoBack();

            UpdateCanGoBack();
        }

        private bool UpdateCanGoBack()
        {
            if (WebView == null || WebViewClient == null)
            {
                return false;
            }

            // This is false on the client's root page even when the WebView still has history. An
            // example is landing back on the root after a redirect.
            bool canGoBack = WebView.CanGoBack() && !WebViewClient.IsOnRootPage;

            CanGoBack = canGoBack;

            return canGoBack;
        }

        protected override void OnLayoutDestroy()
        {
            // The handler is detached before the base teardown so the client no longer calls into
            // a destroyed fragment.
            WebViewClient.VisitedHistoryUpdated -= OnVisitedHistoryUpdated;

            base.OnLayoutDestroy();
        }

        public bool CanGoBack
        {
            get { return _canGoBack; }
            // CanGoBackChanged is raised on every assignment, even when the value is unchanged.
            set
            {
                _canGoBack = value;
                CanGoBackChanged.Raise();
            }
        }

        /// <summary>
        /// This is virtual so a subclass can supply a different web view, and it is looked up by id
        /// on each access.
        /// </summary>
        protected virtual Android.Webkit.WebView WebView => FindViewById<Android.Webkit.WebView>(Resource.Id.web_view);
    }
}
