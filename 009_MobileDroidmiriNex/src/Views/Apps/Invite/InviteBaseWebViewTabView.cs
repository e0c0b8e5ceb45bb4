/*
 * Base fragment for invite tabs that show a web page. Once the layout exists it sets up the
 * WebView: the shared client, JavaScript and DOM storage, the chrome client, the JavaScript
 * bridges and swipe detection. It then loads CurrentUrl. Page changes flow back through
 * CurrentWebViewUrl and CanGoBack, each of which raises a change event. Subclasses bind the URLs
 * and implement RequestUrlUpdate, which also runs on HTTP 401 or 429. Swipes on the page lock or
 * unlock tab swiping on the parent InviteAppView, and back presses arrive through
 * GoBackViewInteraction.
 */
using System;
using System.Linq.Expressions;
using Android.Views;
using Android.Webkit;
using Core.Binding;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.Views.GestureRecognizers;
using Mobile.Droid.miriNex.Views.WebView;

using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;

using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.WebView;
using Mobile.Droid.miriNex.Views.WebView.JavaScriptBridges;
using Mobile.Droid.miriNex.Views.Extensions;

namespace Mobile.Droid.miriNex.Views.Apps.Invite
{
    public abstract class InviteBaseWebViewTabView<TViewModel> : TabFragment<TViewModel> where TViewModel : class, ITabViewModel, IWebViewContainer
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(InviteBaseWebViewTabView<TViewModel>));
        protected override int LayoutId => Resource.Layout.invite_base_web_view_tab_view;

        public override InflatePriority InflatePriority => InflatePriority.WebView;

        /// <summary>
        /// Kept across layout recreations because of the ??= below; its handlers are attached in
        /// OnLayoutCreated and detached in OnLayoutDestroy, so each created layout adds exactly one
        /// subscription.
        /// </summary>
        private CommonWebViewClient? _commonWebViewClient;

        private string? _currentUrl;

        public string? CurrentUrl
        {
            get => _currentUrl;
            // The value is stored first. If it equals the URL the page already reports, it is not
            // loaded again, and an empty value is never loaded. While WebView is still null, the
            // stored URL is loaded later by OnLayoutCreated.
            set
            {
                _currentUrl = value;

                if (_currentUrl == _currentWebViewUrl)
                {
                    return;
                }

                if (_currentUrl.IsNullOrEmpty())
                {
                    return;
                }

                _logger.Info($"Navigating to {_currentUrl}");
                WebView?.LoadUrl(_currentUrl);
            }
        }

        private string? _currentWebViewUrl;

        public string? CurrentWebViewUrl
        {
            get => _currentWebViewUrl;
            set
            {
                // Raises CurrentWebViewUrlChanged on every set, even for the same value;
                // OnPageChanged only assigns when the URL differs.
                _currentWebViewUrl = value;
                CurrentWebViewUrlChanged.Raise();
            }
        }

        public event EventHandler? CurrentWebViewUrlChanged;

        private SwipeGestureListener? _swipeGestureListener;
        /// <summary>
        /// Default rule: a Left or Right swipe unlocks the parent's tab swiping, and any other
        /// direction (for example Up) locks it.
        /// </summary>
        protected virtual void SetIsSwipeLocked(SwipeDirection direction)
        {
            var isLocked = direction switch
            {
                SwipeDirection.Left or SwipeDirection.Right => false,
                _ => true
            };
                
            SetHorizontalSwipeLocked(isLocked);
        }
        
        /// <summary>
        /// Has no effect unless the parent fragment is an InviteAppView.
        /// </summary>
        protected void SetHorizontalSwipeLocked(bool isLocked)
        {
            if (ParentFragment is InviteAppView inviteAppView)
            {
                inviteAppView.SetSwipeLocked(isLocked);
            }
        }

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            // Reused if it already exists, so a recreated layout keeps the same client instance.
            _commonWebViewClient ??= new CommonWebViewClient();

            WebView.SetWebViewClient(_commonWebViewClient);
            
            WebView.Settings.JavaScriptEnabled = true;
            WebView.Settings.DomStorageEnabled = true;
            WebView.Settings.SetAppCacheEnabled(false);

            // The bridges are registered before the LoadUrl at the end of this method, so the
            // first page load can already reach them.
            AttachMessagingBetweenWebViewAndApp();
            
            WebView.SetWebChromeClient(new FileChooseSupportWebChromeClient());
            
            // VisitedHistoryUpdated drives CurrentWebViewUrl and CanGoBack; HttpErrorReceived
            // drives the URL refresh.
            _commonWebViewClient.VisitedHistoryUpdated += OnPageChanged;
            _commonWebViewClient.HttpErrorReceived += OnHttpErrorReceived;
            
            _swipeGestureListener = new SwipeGestureListener();
            _swipeGestureListener.Swiped += SetIsSwipeLocked;
            
            var gestureDetector = new GestureDetector(Context, _swipeGestureListener);
            WebView.SetOnTouchListener(new OnTouchListener(gestureDetector));

            // Covers a CurrentUrl that was set before the layout existed, when the setter's
            // WebView?.LoadUrl did nothing.
            if (!_currentUrl.IsNullOrEmpty())
            {
                _logger.Info($"Navigating to {_currentUrl}");
                WebView.LoadUrl(_currentUrl);
            }
        }

        /// <summary>
        /// Only status 401 or 429 asks the subclass for a fresh URL; any other status is ignored.
        /// </summary>
        private void OnHttpErrorReceived(string url, int statusCode)
        {
            if (statusCode == 401 || statusCode == 429)
            {
                RequestUrlUpdate();
            }
        }

        private void AttachMessagingBetweenWebViewAndApp()
        {
            WebView.NotNull()
                .AddJavascriptInterface(new NavigateToExternalBrowserJavaScriptBridge(),
                    nameof(NavigateToExternalBrowserJavaScriptBridge));
            WebView.NotNull()
                .AddJavascriptInterface(new NavigateToManageProfileJavaScriptBridge(),
                    nameof(NavigateToManageProfileJavaScriptBridge));
            WebView.NotNull()
                .AddJavascriptInterface(new SaveStringAsCsvFileJavaScriptBridge(),
                    nameof(SaveStringAsCsvFileJavaScriptBridge));
            WebView.NotNull()
                .AddJavascriptInterface(new NavigateToCopyStrategyDetailsJavaScriptBridge(),
                    nameof(NavigateToCopyStrategyDetailsJavaScriptBridge));
        }

        protected override void OnLayoutResume()
        {
            base.OnLayoutResume();

            // AdjustResize is used while the tab is shown and is switched back to AdjustPan in
            // OnPause.
            Activity?.Window?.SetSoftInputMode(SoftInput.AdjustResize);
            
            WebView.SetBackgroundColorIfPossibleByGettingColorFromResources(Resource.Color.mtrl_background,
                Resource.Color.ListBackgroundDark);
        }

        public override void OnPause()
        {
            Activity?.Window?.SetSoftInputMode(SoftInput.AdjustPan);
            base.OnPause();
        }

        protected abstract void RequestUrlUpdate();

        private bool _canGoBack;
        public bool CanGoBack
        {
            get => _canGoBack;
            set
            {
                _canGoBack = value;
                CanGoBackChanged.Raise();
            }
        }

        public event EventHandler? CanGoBackChanged;

        protected override void CreateBindings(View? view, BindingDescriptionSet<BaseFragment<TViewModel>, TViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);
            bindingSet.BindProperty(this, v => v.CanGoBack, vm => vm.CanGoBack);
            bindingSet.BindViewInteraction(this, v => v.OnBackPressed(), vm => vm.GoBackViewInteraction);
        }

        /// <summary>
        /// Does nothing before the layout is inflated or when UpdateCanGoBack reports false. After
        /// WebView.GoBack it recomputes CanGoBack for the page it landed on.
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
            if (WebView == null || _commonWebViewClient == null)
            {
                return false;
            }
            
            // Example: the WebView has history, but the client reports that it is on the root
            // page, so the result is false and back does nothing.
            var canGoBack = WebView.CanGoBack() && !_commonWebViewClient.IsOnRootPage;
            CanGoBack = canGoBack;
            return canGoBack;
        }

        /// <summary>
        /// Looked up on each access; UpdateCanGoBack checks it for null before use.
        /// </summary>
        protected Android.Webkit.WebView WebView => FindViewById<Android.Webkit.WebView>(Resource.Id.webView);
        
        /// <summary>
        /// Detaches every handler added in OnLayoutCreated and clears the touch listener before the
        /// base tears the layout down.
        /// </summary>
        protected override void OnLayoutDestroy()
        {
            if (_commonWebViewClient != null)
            {
                _commonWebViewClient.VisitedHistoryUpdated -= OnPageChanged;
                _commonWebViewClient.HttpErrorReceived -= OnHttpErrorReceived;
            }

            if (_swipeGestureListener != null)
            {
                _swipeGestureListener.Swiped -= SetIsSwipeLocked;
            }
            
            WebView.SetOnTouchListener(null);
            
            base.OnLayoutDestroy();
        }

        /// <summary>
        /// Handler for the client's VisitedHistoryUpdated. It updates CurrentWebViewUrl only when
        /// the URL differs, so the change event is not raised for repeats, and then always
        /// refreshes CanGoBack.
        /// </summary>
        private void OnPageChanged(string url)
        {
            _logger.Info($"URL changed to {url}");
            if (CurrentWebViewUrl != url)
            {
                CurrentWebViewUrl = url;
            }

            UpdateCanGoBack();
        }
        
        public int DoNotMoveRegionPlease => 0;
    }
}
