/*
 * A compound view that shows the legal-documents agreement sentence with three tappable document
 * names and an acceptance checkbox, bound to an IPPEulaTermsViewModel. Bindings push the three
 * open-document commands one way into the link text view, and tie the checkbox two ways to
 * IsAccepted. Localize hands the text view a pattern and the three link texts, which it merges
 * into one sentence.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.CId;

namespace Mobile.Droid.miriNex.Views.CId;

/// <summary>
/// The registered Java name lets layout XML refer to this view as mirinex.PpEulaTermsView.
/// </summary>
[Android.Runtime.Register("mirinex.PpEulaTermsView")]
public class PpEulaTermsView : BindableConstraintView<PpEulaTermsView, IPPEulaTermsViewModel>
{
    public PpEulaTermsView(Context context, IAttributeSet? attributeSet = null) : base(context, attributeSet)
    {
    }
        
    protected override int LayoutId => Resource.Layout.PpEulaTermsView;

    private PpEulaTermsViewTextViewWithUrl? TextView => FindViewById<PpEulaTermsViewTextViewWithUrl>(Resource.Id.TextView);
    private CheckBox? ReadEuLaCheckBox => FindViewById<CheckBox>(Resource.Id.ReadEuLACheckBox);

    protected override void CreateBindings(Core.Binding.BindingContext.BindingDescriptionSet<PpEulaTermsView, IPPEulaTermsViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);
        // Each setter lambda writes a view-model command into a property of the link text view;
        // that view executes the property's current value when its link is tapped.
        bindingSet.BindOneWayNullifyOnDispose(TextView, (v, value) => v.EULACommand = value, vm => vm.OpenEulaCommand);
        bindingSet.BindOneWayNullifyOnDispose(TextView, (v, value) => v.PrivacyPolicyCommand = value, vm => vm.OpenPrivacyPolicyCommand);
        bindingSet.BindOneWayNullifyOnDispose(TextView, (v, value) => v.TermsOfServiceCommand = value, vm => vm.OpenTermsAndConditionsCommand);
        // Two-way, so ticking the box sets IsAccepted and a change to IsAccepted from the view
        // model updates the box.
        bindingSet.BindChecked(ReadEuLaCheckBox, v => v.IsAccepted, BindingMode.TwoWay);
    }

    protected override void Localize()
    {
        base.Localize();

        // The text view rebuilds after each of these four calls but renders nothing until all four
        // are set, so their order does not matter; the pattern's {0}, {1} and {2} receive the
        // EULA, privacy policy and terms texts in that order.
        TextView!.SetPattern(LocalizedStrings.MobileStrings.IAgreeToTeldaliosLegalDocuments_0_1_2_CheckboxText);
        TextView.SetEulaPlaceholder(LocalizedStrings.MobileStrings.EndUserLicenceAgreementShortAsPartOfIAgreeToTeldaliosLegalDocuments);
        TextView.SetPrivacyPolicyPlaceholder(LocalizedStrings.MobileStrings.PrivacyPolicyAsPartOfIAgreeToTeldaliosLegalDocuments);
        TextView.SetTermsOfServicePlaceholder(LocalizedStrings.MobileStrings.TermsOfServiceAsPartOfIAgreeToTeldaliosLegalDocuments);
    }
}
