/*
 * Hosts a plugin's web page inside a bottom sheet whose toolbar shows the plugin's title, an
 * optional icon and a context menu button. The web view wrapper is created in OnLayoutCreated and
 * torn down in OnLayoutDestroy. In between, the view model's Url, bound once, loads the page
 * through CurrentUrl, and Height resizes the sheet through DesiredHeight. The toolbar title view
 * must be created before CreateBindings runs, because the bindings target the title and icon views
 * it caches.
 */
using System.Linq.Expressions;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Core.Binding.Bindings;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Google.Android.Material.BottomSheet;
using Java.Interop;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Services.WebViews;
using Mobile.ViewModels.Plugins.PluginBottomSheet;
using Debug = System.Diagnostics.Debug;
using ScrollView = Android.Widget.ScrollView;

namespace Mobile.Droid.miriNex.Views.Plugins.PluginBottomSheet
{
    public class PluginBottomSheetFragment : BaseBottomSheetFragment<IPluginBottomSheetViewModel>
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PluginBottomSheetFragment));
        private ImageView _imageView = null!;
        private DroidWebViewWrapper? _webViewWrapper;
        private TextView _titleTextView = null!;
        /// <summary>
        /// This is the fraction of the full height the sheet takes, returned by
        /// PartOfFullHeightTakenByBottomSheet; it stays at half until the Height binding sets it.
        /// </summary>
        private float _desiredHeight = 0.5f;

        public override float PartOfFullHeightTakenByBottomSheet => DesiredHeight;

        protected override int LayoutId => Resource.Layout.PluginBottomSheetFragment;

        private string? _currentUrl;
        public string? CurrentUrl
        {
            get => _currentUrl;
            // The URL is always stored but is loaded only when it is non-empty and the wrapper
            // exists. A value set before OnLayoutCreated or after OnLayoutDestroy is kept without
            // being loaded.
            set
            {
                _currentUrl = value;
                if (_currentUrl.IsNullOrEmpty() || _webViewWrapper == null)
                {
                    return; 
                }
               
                _logger.Info($"Loading plugin URL: {_currentUrl}");
                _webViewWrapper.LoadUrl(_currentUrl!);
            }
        }
        public float DesiredHeight
        {
            get => _desiredHeight;
            // Each set calls RequestHeightRefresh, so a new Height from the view model is applied
            // to the sheet.
            set
            {
                _desiredHeight = value; 
                RequestHeightRefresh();
            }
        }

        protected override View CreateToolbarTitleView() 
        {
            // The layout is inflated with a null parent. The title and icon views found in it are
            // kept in fields because CreateBindings binds to them directly.
            var toolbarTitleView = LayoutInflater.From(Context).NotNull().Inflate(Resource.Layout.PluginsTitleLayout, null).NotNull();

            _titleTextView = toolbarTitleView.FindViewById<TextView>(Resource.Id.title_textview).NotNull();
            _imageView = toolbarTitleView.FindViewById<ImageView>(Resource.Id.plugin_imageview).NotNull();
            return toolbarTitleView;
        }

        protected override View CreateToolbarRightView() => new ContextMenuButtonView(Context!) { DataContext = DataContext};

        private void InitializeWebView()
        {
            // DataContext is passed for two of the wrapper's parameters and must already be set
            // here, as the null-forgiving operators assume.
            _webViewWrapper = new PluginDroidWebViewWrapper(new WebChromeClient(), new PluginWebViewClient(null), DataContext!, DataContext!);
            _webViewWrapper.Init();
            _webViewWrapper.AddWebViewToContainer(WebViewContainer);
        }
        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            InitializeWebView();
        }

        protected override void OnLayoutDestroy()
        {
            // The web view is detached from its container before the wrapper is destroyed. The
            // field is cleared so that later CurrentUrl sets skip loading, and base teardown runs
            // last.
            WebViewContainer.RemoveView(_webViewWrapper?.WebView);
            _webViewWrapper?.Destroy();
            _webViewWrapper = null;
            base.OnLayoutDestroy();
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IPluginBottomSheetViewModel>, IPluginBottomSheetViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet
                .BindOneWay(
                    _titleTextView,
                    (v, value) =>
                    {
                        v.SetText(value, TextView.BufferType.Normal);
                    },
                    vm => vm.Title)
                .BindOneWay(
                    _imageView,
                    (v, value) =>
                    {
                        // Null or empty icon bytes hide the icon; otherwise the bytes are decoded
                        // into a bitmap and the icon is made visible.
                        if (value.IsNullOrEmpty())
                        {
                            v.Visibility = ViewStates.Gone;
                            return;
                        }

                        var bitmap = BitmapFactory.DecodeByteArray(value, 0, value.Length);
                        v.Visibility = ViewStates.Visible;
                        v.SetImageBitmap(bitmap);
                    },
                    vm => vm.IconBytes)
                .BindProperty(
                    this,
                    v => v.DesiredHeight,
                    vm => vm.Height)
                .BindProperty(
                    this,
                    v => v.CurrentUrl,
                    vm => vm.Url,
                    BindingMode.OneTime);
        }

        private FrameLayout WebViewContainer => FindViewById<FrameLayout>(Resource.Id.web_view_container);
        private AndroidX.ConstraintLayout.Widget.ConstraintLayout RootContainer => FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.root_container);
    }
}
