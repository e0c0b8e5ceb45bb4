/*
 * A full-screen fragment that shows the view model's IdString and offers two buttons, one tied to
 * DemoAccountPageCommand and one to LiveAccountPageCommand. CreateBindings wires these after the
 * base class's own bindings. Localize fills the two explanatory labels and the button captions
 * from localized strings, also after the base class.
 */
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Core.Binding.BindingContext;
using Google.Android.Material.Button;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.CreateAccount.Elronex;

namespace Mobile.Droid.miriNex.Views.Account
{
    public class ElronexCreateAccountView : BaseFullScreenFragment<ElronexCreateAccountViewModel>
    {
        /// <summary>
        /// This is the layout inflated for this fragment. Each Resource.Id lookup below searches
        /// inside it, so those IDs must exist in this layout.
        /// </summary>
        protected override int LayoutId => Resource.Layout.ElronexCreateAccountView;

        /// <summary>
        /// Each view property calls FindViewById on every access and caches nothing, so these
        /// properties are only meaningful once the layout has been inflated.
        /// </summary>
        private TextView ElronexIdTextView => FindViewById<TextView>(Resource.Id.ElronexIdTextView);
        private TextView DontHaveAccountTextView => FindViewById<TextView>(Resource.Id.DontHaveAccountTextView);
        private TextView PleaseOpenAccountTextView => FindViewById<TextView>(Resource.Id.PleaseOpenAccountTextView);
        private MaterialButton CreateDemoAccountButton => FindViewById<MaterialButton>(Resource.Id.CreateDemoAccountButton);
        private MaterialButton CreateLiveAccountButton => FindViewById<MaterialButton>(Resource.Id.CreateLiveAccountButton);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ElronexCreateAccountViewModel>, ElronexCreateAccountViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The bindings are chained on the returned binding set. The ID text is bound, and each
            // button's click and enabled state follow its own command on the view model.
            bindingSet.BindText(ElronexIdTextView, vm => vm.IdString)
                .BindClickAndEnability(CreateDemoAccountButton, vm => vm.DemoAccountPageCommand)
                .BindClickAndEnability(CreateLiveAccountButton, vm => vm.LiveAccountPageCommand);
        }

        protected override void Localize(View view)
        {
            base.Localize(view);

            // These texts are assigned directly in Localize rather than bound, so the view model
            // has no say over them.
            DontHaveAccountTextView.Text = MobileStrings.ElronexCreateAccountView_YouDontHaveAnAccountYetOrAllExpired;
            PleaseOpenAccountTextView.Text = MobileStrings.ElronexCreateAccountView_PleaseOpenANewTradingAccount;
            CreateDemoAccountButton.Text = MobileStrings.OpenDemoAccount;
            CreateLiveAccountButton.Text = MobileStrings.OpenLiveAccount;
        }
    }
}
