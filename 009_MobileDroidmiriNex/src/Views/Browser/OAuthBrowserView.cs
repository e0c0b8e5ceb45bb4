/*
 * In-app browser fragment for an OAuth flow. It swaps in a client with custom error handling and
 * shows a progress overlay while pages load. A client error runs the bound ShowErrorScreenCommand.
 * Each visited-history update pushes the current URL to the view model through the two-way
 * CurrentWebViewUrl binding. The view model's refresh interaction reloads the client's root URL.
 * The soft input mode is AdjustResize while the fragment is resumed and returns to AdjustPan on
 * pause.
 */
using Android.OS;
using Android.Views;
using Android.Webkit;
using Core.Tools;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.WebView;
using Core.Binding.Bindings;
using Core.Binding.Core;
using Mobile.ViewModels.Browser.Internal;
using System;

namespace Mobile.Droid.miriNex.Views.Browser
{
    public class OAuthBrowserView : InnerBrowserViewBase<OAuthBrowserViewModel>
    {
        /// <summary>
        /// The casts in OnLayoutCreated and OnLayoutDestroy depend on this client type. A subclass
        /// returning another CommonWebViewClient would make them throw InvalidCastException.
        /// </summary>
        protected override CommonWebViewClient CreateWebViewClient()
        {
            return new WebViewClientForCustomErrorHandling();
        }

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            ((WebViewClientForCustomErrorHandling)WebViewClient).ClientErrorReceived += OnClientErrorReceived;
            WebViewClient.PageFinished += OnPageFinished;

            // The overlay is shown at creation and stays visible until the client raises
            // PageFinished.
            ProgressCircle.Visibility = ViewStates.Visible;
            ProgressCircleBackground.Visibility = ViewStates.Visible;           
        }

        protected override void OnLayoutDestroy()
        {
            ((WebViewClientForCustomErrorHandling)WebViewClient).ClientErrorReceived -= OnClientErrorReceived;
            WebViewClient.PageFinished -= OnPageFinished;

            base.OnLayoutDestroy();
        }

        private void OnPageFinished()
        {
            ProgressCircle.Visibility = ViewStates.Gone;
            ProgressCircleBackground.Visibility = ViewStates.Gone;
        }

        private void OnClientErrorReceived(ClientError error)
        {
            // Does nothing if the binding has not yet supplied a command.
            ShowErrorScreenCommand?.Execute();
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<OAuthBrowserViewModel>, OAuthBrowserViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The WebView loads InitialUrl, and URLs visited afterwards flow back to the view
            // model through the two-way binding.
            bindingSet.BindUrl(WebView, model => model.InitialUrl)
                .BindProperty(this, v => v.CurrentWebViewUrl, vm => vm.CurrentWebViewUrl, BindingMode.TwoWay)
                .BindProperty(this, v => v.ShowErrorScreenCommand, vm => vm.ShowErrorScreenCommand)
                .BindViewInteraction(this, v => v.RefreshUrl(), vm => vm.RefreshUrlInteraction);
        }

        public IMobileCommand ShowErrorScreenCommand { get; set; }

        /// <summary>
        /// Does nothing while the client has no root URL. Otherwise the overlay is shown again and
        /// then hidden by the next PageFinished.
        /// </summary>
        private void RefreshUrl()
        {
            if (WebViewClient.RootUrl.IsNullOrEmpty())
            {
                return;
            }

            ProgressCircle.Visibility = ViewStates.Visible;
            ProgressCircleBackground.Visibility = ViewStates.Visible;

            WebView.LoadUrl(WebViewClient.RootUrl);
        }

        private string _currentWebViewUrl;
        
        public string CurrentWebViewUrl
        {
            get => _currentWebViewUrl;
            set
            {
                _currentWebViewUrl = value;
                CurrentWebViewUrlChanged.Raise();
            }
        }

        protected override void OnLayoutResume()
        {
            base.OnLayoutResume();

            // While resumed, the on-screen keyboard resizes the window content instead of panning
            // it. OnPause switches back to AdjustPan.
            Activity?.Window?.SetSoftInputMode(SoftInput.AdjustResize);
        }

        public override void OnPause()
        {
            Activity?.Window?.SetSoftInputMode(SoftInput.AdjustPan);

            base.OnPause();
        }

        /// <summary>
        /// The base call updates CanGoBack first, then the new URL is published.
        /// </summary>
        protected override void OnVisitedHistoryUpdated(string url)
        {
            base.OnVisitedHistoryUpdated(url);
            CurrentWebViewUrl = url;
        }
        
        /// <summary>
        /// Raised on every set of CurrentWebViewUrl, including sets that come from the view model
        /// through the two-way binding.
        /// </summary>
        public event EventHandler CurrentWebViewUrlChanged;

        private ProgressCircle ProgressCircle => FindViewById<ProgressCircle>(Resource.Id.progress_circle);
        private View ProgressCircleBackground => FindViewById<View>(Resource.Id.progress_circle_background);
    }
}
