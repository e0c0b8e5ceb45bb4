/*
 * Shows a full-screen error layout whose title, description and retry button text come from the
 * view model, and whose retry button runs the view model's TryAgainCommand. The website, email and
 * phone rows each sit in a ConstraintLayout Group. The visibility of each group follows its
 * contact string through the null-or-empty converter, and the link text shows the same string. Row
 * captions are fixed localized strings set in Localize rather than bound.
 */
using System.Linq.Expressions;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Core;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.ErrorScreens.BrokerSiteIsNotAvailable;

namespace Mobile.Droid.miriNex.Views.CId.WebViewLogin;

public class BrokerSiteIsNotAvailableErrorScreenView : BaseFullScreenFragment<IBrokerSiteIsNotAvailableErrorScreenViewModel>
{
    protected override int LayoutId => Resource.Layout.BrokerSiteIsNotAvailableErrorScreenView;

    /// <summary>
    /// Each widget property looks the view up again on every access through View, so it yields null
    /// before the fragment's view exists or after it is gone.
    /// </summary>
    private TextView? TitleTextView => View?.FindViewById<TextView>(Resource.Id.brokerSiteIsNotAvailableTitleTextView);

    private TextView? DescriptionTextView => View?.FindViewById<TextView>(Resource.Id.brokerSiteIsNotAvailableDescriptionTextView);

    private Button? TryAgainButton => View?.FindViewById<Button>(Resource.Id.brokerSiteIsNotAvailableTryAgainButton);

    private TextView? WebsiteTextView => View?.FindViewById<TextView>(Resource.Id.brokerSiteIsNotAvailableWebsiteTextView);

    private TextView? WebsiteLink => View?.FindViewById<TextView>(Resource.Id.brokerSiteIsNotAvailableWebsiteLink);

    private TextView? EmailTextView => View?.FindViewById<TextView>(Resource.Id.brokerSiteIsNotAvailableEmailTextView);

    private TextView? EmailLink => View?.FindViewById<TextView>(Resource.Id.brokerSiteIsNotAvailableEmailLink);

    private TextView? PhoneTextView => View?.FindViewById<TextView>(Resource.Id.brokerSiteIsNotAvailablePhoneTextView);

    private TextView? PhoneLink => View?.FindViewById<TextView>(Resource.Id.brokerSiteIsNotAvailablePhoneLink);

    //Group
    private Group? WebsiteGroup => View?.FindViewById<Group>(Resource.Id.brokerSiteIsNotAvailableWebsiteGroup);

    private Group? EmailGroup => View?.FindViewById<Group>(Resource.Id.brokerSiteIsNotAvailableEmailGroup);

    private Group? PhoneGroup => View?.FindViewById<Group>(Resource.Id.brokerSiteIsNotAvailablePhoneGroup);

    /// <summary>
    /// The base call comes first so the bindings set up by the base fragment exist before this
    /// screen adds its own to the same binding set.
    /// </summary>
    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IBrokerSiteIsNotAvailableErrorScreenViewModel>, IBrokerSiteIsNotAvailableErrorScreenViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // The ContactInformation! suppression assumes the view model always supplies a contact
        // object. A contact value drives both its group's visibility and its link text, so a
        // caption and its link appear or disappear together as one group.
        bindingSet
            .BindText(TitleTextView, vm => vm.Header)
            .BindText(DescriptionTextView, vm => vm.Description)
            .BindText(TryAgainButton, vm => vm.TryAgainButtonText)
            .BindClick(TryAgainButton, vm => vm.TryAgainCommand)
            .BindVisibility(WebsiteGroup, vm => vm.ContactInformation!.ContactWeb, converter: NullOrEmptyStringToGoneOtherwiseVisibleConverter.Instance)
            .BindVisibility(EmailGroup, vm => vm.ContactInformation!.ContactEmail, converter: NullOrEmptyStringToGoneOtherwiseVisibleConverter.Instance)
            .BindVisibility(PhoneGroup, vm => vm.ContactInformation!.ContactPhone, converter: NullOrEmptyStringToGoneOtherwiseVisibleConverter.Instance)

            .BindText(WebsiteLink, vm => vm.ContactInformation!.ContactWeb)
            .BindText(EmailLink, vm => vm.ContactInformation!.ContactEmail)
            .BindText(PhoneLink, vm => vm.ContactInformation!.ContactPhone)
            ;
    }

    /// <summary>
    /// The captions are static and never change with the view model, so they are assigned once here
    /// instead of bound.
    /// </summary>
    protected override void Localize(View view)
    {
        base.Localize(view);

        // The ! operators require the fragment's view to be inflated when Localize runs; otherwise
        // these lookups return null and the assignment throws.
        WebsiteTextView!.Text = MobileStrings.Website;
        EmailTextView!.Text = MobileStrings.Email;
        PhoneTextView!.Text = MobileStrings.Phone;
    }
}
