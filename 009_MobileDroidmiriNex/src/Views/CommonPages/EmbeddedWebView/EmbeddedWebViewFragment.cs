/*
 * Shows a cached web view full screen for the web app kind the view model names. Prebind asks the
 * cache service to preload that kind without awaiting it, takes the wrapper from the cache and
 * attaches its web view to the container. OnLayoutDestroy removes the view again so that it can be
 * attached to another parent later. While the fragment is resumed the keyboard resizes the window,
 * and on pause it goes back to panning.
 */
using Android.Views;
using Android.Widget;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Services.WebViews;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Apps.CommonPages.EmbeddedWebView;

namespace Mobile.Droid.miriNex.Views.CommonPages.EmbeddedWebView;

public class EmbeddedWebViewFragment : BaseFullScreenFragment<IEmbeddedWebViewViewModel>
{
	private DroidWebViewWrapper? _webViewWrapper;
	
	protected override int LayoutId => Resource.Layout.EmbededWebViewFragment;

	public override InflatePriority InflatePriority => InflatePriority.ForActivity;

	private FrameLayout WebViewContainer => FindViewById<FrameLayout>(Resource.Id.WebViewContainer)!;
	
	protected override void OnLayoutResume()
	{
		base.OnLayoutResume();
		
		Activity?.Window?.SetSoftInputMode(SoftInput.AdjustResize);
	}
	
	public override void OnPause()
	{
		Activity?.Window?.SetSoftInputMode(SoftInput.AdjustPan);
		
		base.OnPause();
	}

	protected override void OnLayoutDestroy()
	{
		// An Android view can have only one parent, so the cached web view must be removed here
		// before another layout can attach it.
		WebViewContainer?.RemoveView(_webViewWrapper?.WebView);
		
		base.OnLayoutDestroy();
	}
	
	public override BindMode Prebind(IEmbeddedWebViewViewModel viewModel)
	{
		// The preload task is started and its result ignored. GetOrInitialize then returns a
		// wrapper right away, whether or not that preload has finished.
		DroidInfrastructureServices.DroidWebViewsCacheService.PreloadWebView(viewModel.WebAppKind).IgnoreResult();
		_webViewWrapper = DroidInfrastructureServices.DroidWebViewsCacheService.GetOrInitialize(viewModel.WebAppKind);
		_webViewWrapper.AddWebViewToContainer(WebViewContainer);
		
		return BindMode.Normal;
	}
}
