/*
 * Shows a screen saying the platform is deactivated for the user's broker, with the broker's name
 * in bold and a list of the broker's contact lines. All content comes from one-way bindings on
 * PlatformDeactivatedViewModel, set up in CreateBindings. Each contact line is hidden when its
 * value is null or empty. Otherwise it is shown with a fixed English prefix such as "Tel: ".
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Core.Binding.Bindings;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Core.Tools.Extensions;
using Debug = System.Diagnostics.Debug;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.Infrastructure.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.PlatformDeactivatedPage;

namespace Mobile.Droid.miriNex.Views.PlatformDeactivated
{
    public class PlatformDeactivatedView : BaseFullScreenFragment<PlatformDeactivatedViewModel>
    {
        protected override int LayoutId => Resource.Layout.PlatformDeactivatedFragment;
        public override InflatePriority InflatePriority => InflatePriority.Critical;

        /// <summary>
        /// The null-forgiving lookups assume every one of these ids exists in
        /// PlatformDeactivatedFragment; each read runs a fresh FindViewById.
        /// </summary>
        private TextView TitleTextView => FindViewById<TextView>(Resource.Id.deactivation_title_textview)!;
        private TextView DescriptionTextView => FindViewById<TextView>(Resource.Id.deactivation_description_textview)!;
        private TextView PleaseContactTextView => FindViewById<TextView>(Resource.Id.please_contact_textview)!;
        private TextView TelTextView => FindViewById<TextView>(Resource.Id.tel_textview)!;
        private TextView FaxTextView => FindViewById<TextView>(Resource.Id.fax_textview)!;
        private TextView WebTextView => FindViewById<TextView>(Resource.Id.web_textview)!;
        private TextView EmailTextView => FindViewById<TextView>(Resource.Id.email_textview)!;

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<PlatformDeactivatedViewModel>, PlatformDeactivatedViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The title is bound as is. The description is rebuilt whenever BrokerName changes,
            // and the contact lines read nested ContactInformation properties.
            bindingSet
                .BindText(TitleTextView, vm => vm.Title)
                .BindOneWay(DescriptionTextView, (tv, broker) =>
                {
                    var text = string.Format(MobileStrings.PlatformDeactivatedForBroker_0, broker);

                    // IndexOf returns the first ordinal match, so if the localized template
                    // already contains the broker's name before the placeholder, that earlier
                    // match is the one made bold.
                    var highlightStart =  text.IndexOf(broker, StringComparison.Ordinal);
                    // A negative index means the name is not in the formatted text, for example
                    // when the localized template has no {0} placeholder; plain text is then set
                    // with no styling.
                    if (highlightStart < 0)
                    {
                        tv.Text = text;
                        return;
                    }

                    var mSpannableString = new SpannableStringBuilder(text);
                    // The span covers the name's exact length. For example, a 6-character name
                    // found at index 20 bolds characters 20 to 25, because the end index 26 is
                    // exclusive. An empty name gives a zero-length span with no visible effect.
                    mSpannableString.SetSpan(new StyleSpan(TypefaceStyle.Bold), highlightStart, highlightStart + broker!.Length, SpanTypes.ExclusiveExclusive);
                    tv.TextFormatted = mSpannableString;
                }, vm => vm.BrokerName)
                .BindText(PleaseContactTextView, model => model.BrokerName, broker => string.Format(MobileStrings.ContactBrokerColon_0, broker))
                .BindVisibility(TelTextView, vm => vm.ContactInformation.ContactPhone, NullOrEmptyStringToGoneOtherwiseVisibleConverter.Instance)
                .BindText(TelTextView, vm => vm.ContactInformation.ContactPhone, tel => string.Format("Tel: {0}", tel))
                .BindVisibility(FaxTextView, vm => vm.ContactInformation.ContactFax, NullOrEmptyStringToGoneOtherwiseVisibleConverter.Instance)
                .BindText(FaxTextView, vm => vm.ContactInformation.ContactFax, fax => string.Format("Fax: {0}", fax))
                .BindVisibility(WebTextView, vm => vm.ContactInformation.ContactWeb, NullOrEmptyStringToGoneOtherwiseVisibleConverter.Instance)
                .BindText(WebTextView, vm => vm.ContactInformation.ContactWeb, web => string.Format("Web: {0}", web))
                .BindVisibility(EmailTextView, vm => vm.ContactInformation.ContactEmail , NullOrEmptyStringToGoneOtherwiseVisibleConverter.Instance)
                .BindText(EmailTextView, vm => vm.ContactInformation.ContactEmail, email => string.Format("E-mail: {0}", email));
        }
    }
}
