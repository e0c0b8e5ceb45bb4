/*
 * Shows a shareable link in an edit text, with copy and share buttons and an optional terms
 * hyperlink, all driven by an ISimpleShareViewModel. CreateBindings ties each control to a view
 * model property or command. Localize sets the fixed button and label captions from MobileStrings.
 * The view properties below are resolved against the inflated SimpleShareFragment layout.
 */
using AndroidX.AppCompat.Widget;
using Core.Binding.BindingContext;
using Google.Android.Material.Button;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Android.Views;
using Android.Widget;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.PartnerProgram.SimpleShare;

namespace Mobile.Droid.miriNex.Views.PartnerProgram.SimpleShare
{
    public sealed class SimpleShareView : BaseFullScreenFragment<ISimpleShareViewModel>
    {
        protected override int LayoutId => Resource.Layout.SimpleShareFragment;

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ISimpleShareViewModel>, ISimpleShareViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The terms label is hidden while TermsHyperlinkViewModel is null; its click,
            // enablement and text are bound through the Command and Title of that same nested view
            // model.
            bindingSet
                .BindText(LinkTextInput, vm => vm.Link)
                .BindClickAndEnability(CopyButton, vm => vm.CopyCommand)
                .BindClickAndEnability(ShareButton, vm => vm.ShareCommand)
                .BindVisibility(TermsLabel, vm => vm.TermsHyperlinkViewModel, NullToGoneNotNullToVisibleConverter.Instance)
                .BindClickAndEnability(TermsLabel, vm => vm.TermsHyperlinkViewModel.Command)
                .BindText(TermsLabel, vm => vm.TermsHyperlinkViewModel.Title);
        }

        protected override void Localize(View view)
        {
            base.Localize(view);
            CopyButton.Text = MobileStrings.Copy;
            ShareButton.Text = MobileStrings.Share;
            LinkLabel.Text = MobileStrings.ShareLinkTocTraderAppWithYourFriends;
        }

        /// <summary>
        /// Each property calls FindViewById on every read instead of caching the view.
        /// </summary>
        private AppCompatEditText LinkTextInput => FindViewById<AppCompatEditText>(Resource.Id.link_tv);
        private MaterialButton CopyButton => FindViewById<MaterialButton>(Resource.Id.copy_button);
        private MaterialButton ShareButton => FindViewById<MaterialButton>(Resource.Id.share_button);
        private TextView LinkLabel => FindViewById<TextView>(Resource.Id.share_link_label);
        private TextView TermsLabel => FindViewById<TextView>(Resource.Id.inline_terms_hyperlink);
    }
}
