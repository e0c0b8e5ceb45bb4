/*
 * A bottom sheet that hosts the store page in a web view wrapper. The wrapper is made when the
 * layout is created and destroyed with the layout. The view model's Url reaches the wrapper
 * through a bound property whose setter loads each non-empty address. The toolbar title view is
 * created here and then bound to the view model's title.
 */
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Services.WebViews;
using Mobile.Droid.miriNex.Views.WebView;
using Mobile.ViewModels.Plugins.Store;

namespace Mobile.Droid.miriNex.Views.Plugins.Store
{
    /// <summary>
    /// The plugin store's sheet: its title, and the store page at the view model's address in a web view.
    /// </summary>
    public class StoreBottomSheetFragment : BaseBottomSheetFragment<IStoreBottomSheetViewModel>
    {
        /// <summary>
        /// Assigned in CreateToolbarTitleView and bound in CreateBindings, so the toolbar must be
        /// built before the bindings are made.
        /// </summary>
        private TextView _titleTextView = null!;
        /// <summary>
        /// The wrapper exists only between layout creation and destruction.
        /// </summary>
        private DroidWebViewWrapper? _webViewWrapper;
        private string? _url;

        protected override int LayoutId => Resource.Layout.StoreBottomSheetFragment;

        /// <summary>
        /// Each new address is loaded into the store's web view.
        /// </summary>
        public string? Url
        {
            get => _url;
            set
            {
                _url = value;
                // A null or empty address is stored but not loaded, so the page already shown
                // stays.
                if (!_url.IsNullOrEmpty())
                {
                    // Without a wrapper the address is only stored.
                    _webViewWrapper?.LoadUrl(_url!);
                }
            }
        }

        protected override View CreateToolbarTitleView() => _titleTextView = string.Empty.ToTextView(Context!);

        protected override View CreateToolbarRightView() => new View(Context);

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            // The wrapper is built with a plain chrome client and the shared web view client, then
            // placed into the layout's container frame.
            _webViewWrapper = new DroidWebViewWrapper(new WebChromeClient(), new CommonWebViewClient());
            _webViewWrapper.AddWebViewToContainer(FindViewById<FrameLayout>(Resource.Id.web_view_container));
        }

        protected override void OnLayoutDestroy()
        {
            // Destroyed before the base tears the layout down. The reference is cleared so a later
            // Url change skips loading instead of reaching a destroyed view.
            _webViewWrapper?.Destroy();
            _webViewWrapper = null;
            base.OnLayoutDestroy();
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IStoreBottomSheetViewModel>, IStoreBottomSheetViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet
                .BindText(_titleTextView, vm => vm.Title)
                .BindProperty(this, v => v.Url, vm => vm.Url);
        }
    }
}
