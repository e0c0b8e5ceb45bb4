/*
 * A full-screen fragment that hosts a WebView for the Algo web app. It reuses a cached WebView
 * wrapper so the page survives the fragment being recreated. The view model's URL drives
 * navigation one way, while page changes reported by the WebView are pushed back into the same
 * view-model property. The CurrentUrl setter's guards stop that loop from reloading pages. A
 * static flag set when a layout is destroyed lets the next instance skip one reload if the cached
 * WebView already shows the URL. Back navigation and history reset arrive from the view model as
 * view interactions.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Services;
using Mobile.Droid.miriNex.Services.WebViews;
using Mobile.Droid.miriNex.Views.Apps.CopyApp.Help;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Apps.Algo;
using Mobile.ViewModels.Services.WebViews;
using System;

namespace Mobile.Droid.miriNex.Views.Apps.Algo
{
	public class AlgoAppView : BaseFullScreenFragment<IAlgoAppViewModel>
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AlgoAppView));

		/// <summary>
		/// _currentUrl holds the last URL received from the view model, and _currentWebViewUrl
		/// holds the last URL the WebView reported.
		/// </summary>
		private string _currentUrl;
		private string _currentWebViewUrl;

		private DroidWebViewWrapper _webViewWrapper;
		private bool _canGoBack;
		/// <summary>
		/// Static and shared by all instances. It is set when any instance destroys its layout and
		/// cleared after one navigation has been skipped.
		/// </summary>
		private static bool _webViewExistsMoreThanOneFragment;

		protected override int LayoutId => Resource.Layout.FragmentAlgoApp;

		public override InflatePriority InflatePriority => InflatePriority.High;

		public string CurrentUrl
		{
			get => _currentUrl;
			set
			{
				// The value is stored before the guards, so the getter reflects the view model
				// even when no navigation happens.
				_currentUrl = value;

				// CurrentWebViewUrl writes the same view-model property that feeds this one, so a
				// URL the WebView just reported comes back here and must not be loaded again.
				if (_currentUrl == _currentWebViewUrl)
					return;

				if (_currentUrl.IsNullOrEmpty())
					return;

				// Before OnLayoutCreated the wrapper is null, so the value is only stored.
				if (_webViewWrapper == null)
					return;

				// When a recreated fragment is bound to the URL the cached WebView is already
				// showing, it skips the reload once and clears the flag.
				if (_webViewExistsMoreThanOneFragment && _webViewWrapper.WebView.Url == _currentUrl)
				{
					_webViewExistsMoreThanOneFragment = false;

					return;
				}

				_logger.Info($"Navigating to {_currentUrl.SecureString()}");
				_webViewWrapper.LoadUrl(_currentUrl);
			}
		}

		public string CurrentWebViewUrl
		{
			get => _currentWebViewUrl;
			set
			{
				_currentWebViewUrl = value;
				// Raising the event lets the OneWayToSource binding push the new URL to the view
				// model.
				CurrentWebViewUrlChanged.Raise();
			}
		}
		public event EventHandler CurrentWebViewUrlChanged;

		public bool CanGoBack
		{
			get => _canGoBack;
			set
			{
				_canGoBack = value;
				CanGoBackChanged.Raise();
			}
		}
		public event EventHandler CanGoBackChanged;

		private FrameLayout WebViewContainer => FindViewById<FrameLayout>(Resource.Id.WebViewContainer);

		private CopyHelpButtonView HelpButtonView => FindViewById<CopyHelpButtonView>(Resource.Id.HelpButtonView);


		protected override void OnLayoutCreated()
		{
			base.OnLayoutCreated();

			// The wrapper comes from a cache keyed by WebAppKind.Algo, so the same WebView and its
			// history outlive this fragment instance.
			_webViewWrapper = DroidInfrastructureServices.DroidWebViewsCacheService.GetOrInitialize(WebAppKind.Algo);
			_webViewWrapper.WebViewClient.VisitedHistoryUpdated += OnPageChanged;
			// An Android view can have only one parent, which is why OnLayoutDestroy removes the
			// cached WebView from this container.
			WebViewContainer?.AddView(_webViewWrapper.WebView);
		}

		protected override void OnLayoutResume()
		{
			base.OnLayoutResume();

			// AdjustResize applies only while this fragment is resumed. OnPause switches back to
			// AdjustPan.
			Activity?.Window?.SetSoftInputMode(SoftInput.AdjustResize);
			_webViewWrapper?.WebView.SetBackgroundColorIfPossibleByGettingColorFromResources(Resource.Color.black_900, Resource.Color.black_800);
		}

		public override void OnPause()
		{
			Activity?.Window?.SetSoftInputMode(SoftInput.AdjustPan);
			base.OnPause();
		}

		protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseFragment<IAlgoAppViewModel>, IAlgoAppViewModel> bindingSet)
		{
			base.CreateBindings(view, bindingSet);

			bindingSet
				.BindClickAndEnability(HelpButtonView.ClickArea, vm => vm.HelpCommand).BindVisibility(HelpButtonView, vm => vm.IsHelpEnable)
				.BindProperty(this, v => v.CurrentUrl, vm => vm.UrlViewModel.CurrentUrl, Core.Binding.Bindings.BindingMode.OneWay)
				.BindProperty(this, v => v.CurrentWebViewUrl, vm => vm.UrlViewModel.CurrentUrl, Core.Binding.Bindings.BindingMode.OneWayToSource)
				.BindProperty(this, v => v.CanGoBack, vm => vm.CanGoBack, Core.Binding.Bindings.BindingMode.Default)
				.BindViewInteraction(this, v => v.OnResetAllWebViewHistoryRequested(), vm => vm.ResetAllWebViewHistoryViewInteraction)
				.BindViewInteraction(this, v => v.OnBackPressed(), vm => vm.GoBackViewInteraction);
		}

		protected override void OnLayoutDestroy()
		{
			// Unsubscribing keeps the shared WebView client from calling back into a destroyed
			// fragment.
			if (_webViewWrapper != null)
				_webViewWrapper.WebViewClient.VisitedHistoryUpdated -= OnPageChanged;

			WebViewContainer?.RemoveView(_webViewWrapper?.WebView);
			// Tells the next instance that the cached WebView may already be showing its bound
			// URL.
			_webViewExistsMoreThanOneFragment = true;
			base.OnLayoutDestroy();
		}

		private void OnResetAllWebViewHistoryRequested()
		{
			_webViewWrapper?.ClearHistory();
			// History is cleared first, and then an empty URL is loaded.
			_webViewWrapper?.LoadUrl(string.Empty);
		}

		private void OnPageChanged(string url)
		{
			_logger.Info($"URL changed to {url.SecureString()}");
			// The property is written only when the URL differs, which avoids a redundant change
			// event and binding update.
			if (CurrentWebViewUrl != url)
				CurrentWebViewUrl = url;

			UpdateCanGoBack();
		}

		/// <summary>
		/// Does nothing until the layout is inflated. Otherwise it refreshes CanGoBack, navigates
		/// back if allowed, and refreshes again so the view model sees the new state.
		/// </summary>
		private void OnBackPressed()
		{
			if (!IsLayoutInflated)
				return;

			var canGoBack = UpdateCanGoBack();
			if (!canGoBack)
				return;

			_webViewWrapper.WebView.GoBack();
			UpdateCanGoBack();
		}

		private bool UpdateCanGoBack()
		{
			if (_webViewWrapper == null)
				return false;

			// Going back requires WebView history and not being on the client's root page. For
			// example, with history but on the root page, the result is false.
			var canGoBack = _webViewWrapper.WebView.CanGoBack() && !_webViewWrapper.WebViewClient.IsOnRootPage;
			CanGoBack = canGoBack;

			return canGoBack;
		}

		public override BindMode Prebind(IAlgoAppViewModel viewModel)
		{
			// The help button's visibility is set straight from the view model before the deferred
			// bindings exist.
			HelpButtonView.Visibility = viewModel.IsHelpEnable.ToViewState();
			return BindMode.Deferred;
		}
	}
}
