using Android.Views;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Browser;
using Mobile.ViewModels.Apps.CopyApp.Help;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Help
{
    /// <summary>
    /// The copy help page that the copy app's help button opens: the help page's address in a web view, under the page's
    /// title.
    /// </summary>
    public class CopyHelpView : InnerBrowserViewBase<ICopyHelpViewModel>
    {
        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ICopyHelpViewModel>, ICopyHelpViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);
            bindingSet.BindUrl(WebView, vm => vm.Url);
        }
    }
}
