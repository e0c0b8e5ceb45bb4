/*
 * A full-screen fragment that inflates its layout and fills three text views from localized
 * strings. The third string is formatted with a fixed literal.
 */
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.AppleHiddenEmailPage;

namespace Mobile.Droid.miriNex.Views.AppleHiddenEmailPage
{
	public class AppleHiddenEmailPageView : BaseFullScreenFragment<AppleHiddenEmailPageViewModel>
	{
		/// <summary>
		/// The base fragment inflates this layout, and the three lookups below call FindViewById on
		/// each access.
		/// </summary>
		protected override int LayoutId => Resource.Layout.FragmentAppleHiddenEmailPage;
		private TextView HideMyEmailformiriNexIDDetectedText => FindViewById<TextView>(Resource.Id.hide_my_email_for_mirinex_id_detected_text);
        private TextView HideMyEmailIssuesText => FindViewById<TextView>(Resource.Id.hide_my_email_issues_text);
        private TextView HiddenEmailNotAllowedText => FindViewById<TextView>(Resource.Id.hidden_email_not_allowed_text);

        protected override void Localize(Android.Views.View view)
        {
            base.Localize(view);

            HideMyEmailformiriNexIDDetectedText.Text = MobileStrings.HideMyEmailformiriNexIDDetectedText;
            HideMyEmailIssuesText.Text = MobileStrings.HideMyEmailIssuesText;
            // Format fills the localized template's placeholder with the literal passed here.
            HiddenEmailNotAllowedText.Text = MobileStrings.HiddenEmailNotAllowedText.Format("miriNex");
        }
    }
}
