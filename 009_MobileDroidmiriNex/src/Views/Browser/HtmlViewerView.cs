using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Blotter.Items.BrokerMessages.Details;
using Mobile.ViewModels.Browser.HtmlViewer;

namespace Mobile.Droid.miriNex.Views.Browser
{
    /// <summary>
    /// A page of HTML that the app holds (a news item's or a broker message's details), shown in a web view under the
    /// page's title.
    /// </summary>
    public class HtmlViewerView : HtmlViewerView<HtmlViewerViewModel>
    {
    }

    public class HtmlViewerView<TViewModel> : BaseFullScreenFragment<TViewModel> where TViewModel : HtmlViewerViewModel
    {
        protected override int LayoutId => Resource.Layout.html_viewer_view;

        private Android.Webkit.WebView WebView => FindViewById<Android.Webkit.WebView>(Resource.Id.htmlViewerWebView);

        public string Html
        {
            get => null;
            set => WebView.LoadDataWithBaseURL(null, value, "text/html", "utf-8", null);
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<TViewModel>, TViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindProperty(this, v => v.Html, vm => vm.Html);
        }
    }

    /// <summary>
    /// A broker message's details: its page, and the button that lists the symbols of the message's currency.
    /// </summary>
    public class ShowAffectedSymbolsHtmlView : HtmlViewerView<ShowAffectedSymbolsHtmlViewModel>
    {
        protected override int LayoutId => Resource.Layout.show_affected_symbols_html_view;

        private Button AffectedSymbolsButton => FindViewById<Button>(Resource.Id.affected_symbols_button);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ShowAffectedSymbolsHtmlViewModel>, ShowAffectedSymbolsHtmlViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            AffectedSymbolsButton.Text = MobileStrings.AffectedSymbols;
            bindingSet.BindClick(AffectedSymbolsButton, vm => vm.ShowAffectedSymbolsCommand);
        }
    }
}
