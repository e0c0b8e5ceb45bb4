/*
 * Dialog shown when the end-user license agreement has been updated. It binds two buttons to the
 * EULA view model's acknowledge and more-details commands. It fills the header, description and
 * both button labels from localized strings after base localization. All four views are looked up
 * by id each time they are used.
 */
using Core.Binding.BindingContext;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.AgreementConfirm;
using R = Mobile.Droid.miriNex.Resource;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Watchlists;

public sealed class EulaDialogFragment : BaseDialogFragmentWithLayout<IEulaViewModel>
{
    /// <summary>
    /// Each property resolves its view on every access; the null-forgiving operator assumes
    /// eula_layout holds these ids.
    /// </summary>
    private TextView HeaderTextView => FindViewById<TextView>(Resource.Id.header_text_view)!;

    private TextView DescriptionTextView => FindViewById<TextView>(Resource.Id.description_text_view)!;

    private Button MoreDetailsButton => FindViewById<Button>(Resource.Id.more_details_button)!;

    private Button AcknowledgeAndContinueButton => FindViewById<Button>(Resource.Id.acknowledge_and_continue_button)!;

    protected override int LayoutId => R.Layout.eula_layout;

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseDialogFragmentWithLayout<IEulaViewModel>, IEulaViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // The helper ties each button's click, and by its name its enabled state, to its own
        // command.
        bindingSet.BindClickAndEnability(AcknowledgeAndContinueButton, vm => vm.AcknowledgeAndContinueCommand);
        bindingSet.BindClickAndEnability(MoreDetailsButton, vm => vm.MoreDetailsCommand);
    }

    protected override void Localize(View view)
    {
        base.Localize(view);

        // All texts are assigned in code from MobileStrings, overriding whatever the layout
        // defines.
        HeaderTextView.Text = MobileStrings.AgreementConfirm_OurEulaForMiriNexHasBeenUpdated;
        DescriptionTextView.Text = MobileStrings.AgreementConfirm_EndUserLicenseAgreementHasBeenUpdated;
        MoreDetailsButton.Text = MobileStrings.AgreementConfirm_MoreDetails;
        AcknowledgeAndContinueButton.Text = MobileStrings.AgreementConfirm_AcknowledgeAndContinue;
    }
}
