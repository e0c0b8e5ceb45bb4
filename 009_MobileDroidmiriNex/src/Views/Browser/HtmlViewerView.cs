using Android.Views;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Browser.HtmlViewer;

namespace Mobile.Droid.miriNex.Views.Browser
{
    /// <summary>
    /// A page of HTML that the app holds (a news item's or a broker message's details), shown in a web view under the
    /// page's title.
    /// </summary>
    public class HtmlViewerView : BaseFullScreenFragment<HtmlViewerViewModel>
    {
        protected override int LayoutId => Resource.Layout.html_viewer_view;

        private Android.Webkit.WebView WebView => FindViewById<Android.Webkit.WebView>(Resource.Id.htmlViewerWebView);

        public string Html
        {
            get => null;
            set => WebView.LoadDataWithBaseURL(null, value, "text/html", "utf-8", null);
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<HtmlViewerViewModel>, HtmlViewerViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindProperty(this, v => v.Html, vm => vm.Html);
        }
    }
}
