/*
 * Full-screen page that hosts the alert-creation form and a loading indicator. The page's view
 * model provides the form's view model as ContentViewModel, which is bound as the nested view's
 * data context, while IsLoading drives the progress bar.
 */
using Android.OS;
using Android.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Infrastructure;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.ViewModels;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;
using Core.Binding.Bindings;
using Core.Binding.BindingContext;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.PriceAlerts.SetPriceAlert
{
    public class CreateNewAlertView : BaseFullScreenFragment<CreateNewAlertViewModel>
    {
        protected override int LayoutId => Resource.Layout.fragment_create_new_alert;

        /// <summary>
        /// Found through the fragment's root View, so this works only after the layout is inflated.
        /// </summary>
        private CreateNewAlertContentView ContentView => View.FindViewById<CreateNewAlertContentView>(Resource.Id.CreateNewAlertContentView);
        private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.ProgressBar);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<CreateNewAlertViewModel>, CreateNewAlertViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Without this data context binding, the nested view's own bindings would have no view
            // model to read from.
            bindingSet.BindDataContext(ContentView, vm => vm.ContentViewModel);
            bindingSet.BindVisibility(ProgressBar, vm => vm.IsLoading);
        }
    }
}
