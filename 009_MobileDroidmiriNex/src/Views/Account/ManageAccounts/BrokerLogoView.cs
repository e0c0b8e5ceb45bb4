/*
 * Shows a broker logo as a bitmap, or else as letters on a coloured background, and refreshes
 * through a one-way binding on PlatformImageWrapper. The letters' text appearance can be requested
 * at any time. It is stored and applied at once when the layout is inflated, and again in
 * OnLayoutReady, so the order of the call and of inflation doesn't matter.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Domain.Broker;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Services;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Accounts;
using Mobile.ViewModels.Accounts.Selector;

namespace Mobile.Droid.miriNex.Views.Account.ManageAccounts
{
    /// <summary>
    /// A broker's small logo: its picture, or, for a broker without one, the first letters of its
    /// name on the broker's colour.
    /// </summary>
    [Register("mirinex.BrokerLogoView")]
    public class BrokerLogoView : BindableView<BrokerLogoView, IBrokerLogoViewModel>
    {
        /// <summary>
        /// Null until SetFontAndWhiteColor is called; after that, it is the style resource applied
        /// to the letters.
        /// </summary>
        private int? _lettersTextAppearance;

        public BrokerLogoView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
        {
        }

        protected override int LayoutId => Resource.Layout.BrokerLogoView;

        private ImageView LogoImageView => FindViewById<ImageView>(Resource.Id.broker_logo_image);

        private TextView LettersTextView => FindViewById<TextView>(Resource.Id.broker_logo_letters);

        /// <summary>
        /// Shows the letters in the given text appearance, in white. Kept until the layout is
        /// inflated when called before.
        /// </summary>
        public void SetFontAndWhiteColor(int textAppearanceStyleId)
        {
            _lettersTextAppearance = textAppearanceStyleId;
            ApplyLettersStyle();
        }

        protected override void OnLayoutReady()
        {
            base.OnLayoutReady();
            ApplyLettersStyle();
        }

        protected override void CreateBindings(BindingDescriptionSet<BrokerLogoView, IBrokerLogoViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.BindOneWay(this, (BrokerLogoView v, IBrokerLogo logo) => v.ShowLogo(logo), vm => vm.PlatformImageWrapper);
        }

        private void ApplyLettersStyle()
        {
            // Skips when the layout is missing or no style was set; OnLayoutReady calls again, so
            // a style set early is not lost.
            if (!IsLayoutInflated || _lettersTextAppearance is not { } textAppearance)
            {
                return;
            }

            LettersTextView.SetTextAppearance(textAppearance);
            // The colour is set after the appearance because SetTextAppearance can apply its own
            // text colour, which would otherwise win.
            LettersTextView.SetTextColor(Color.White);
        }

        private void ShowLogo(IBrokerLogo logo)
        {
            // Only a DroidBitmapBrokerLogo with a non-null bitmap takes this path. One with a null
            // bitmap falls through to the letter check.
            if (logo is DroidBitmapBrokerLogo { Bitmap: { } bitmap })
            {
                LogoImageView.SetImageBitmap(bitmap);
                LogoImageView.Visibility = ViewStates.Visible;
                LettersTextView.Visibility = ViewStates.Gone;
                return;
            }

            // Clearing the image drops any earlier bitmap before the image view is hidden.
            LogoImageView.SetImageDrawable(null);
            LogoImageView.Visibility = ViewStates.Gone;

            if (logo is ColoredLetterBrokerLogo lettersLogo)
            {
                LettersTextView.Text = lettersLogo.FirstLetters;
                // The broker colour goes to ARGB and then to an Android colour for the letters'
                // background.
                LettersTextView.SetBackgroundColor(lettersLogo.BrokerLogoColor.ToArgb().ToAndroidColor());
                LettersTextView.Visibility = ViewStates.Visible;
            }
            else
            {
                // A null logo, or any other kind, leaves both views hidden.
                LettersTextView.Visibility = ViewStates.Gone;
            }
        }
    }
}
