using Android.Views;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Browser.Internal;

namespace Mobile.Droid.miriNex.Views.Browser
{
    /// <summary>
    /// The in-app browser: the page of the view model's address (its title in the toolbar); each address the page
    /// moves to goes back to the view model, which closes the page at its finish address.
    /// </summary>
    public class BrowserView : InnerBrowserViewBase<BrowserViewModel>
    {
        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<BrowserViewModel>, BrowserViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);
            bindingSet.BindUrl(WebView, vm => vm.InitialUrl);
        }

        protected override void OnVisitedHistoryUpdated(string url)
        {
            base.OnVisitedHistoryUpdated(url);
            if (DataContext != null)
            {
                DataContext.CurrentWebViewUrl = url;
            }
        }
    }
}
