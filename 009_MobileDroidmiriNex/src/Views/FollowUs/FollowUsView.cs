/*
 * Binds five buttons, one per social network, to the matching view model commands. Their labels
 * come from localized strings, and the title is taken from the view model. The click bindings and
 * the label texts are two separate passes over the same five button ids.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.FollowUs;

namespace Mobile.Droid.miriNex.Views.FollowUs
{
    /// <summary>
    /// The follow-us page: one button per social network, each opening its page.
    /// </summary>
    public class FollowUsView : BaseFullScreenFragment<IFollowUsViewModel>
    {
        protected override int LayoutId => Resource.Layout.FollowUsView;

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IFollowUsViewModel>, IFollowUsViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Each button id is paired with the command of the same network. Changing an id here
            // means changing it in Localize as well.
            bindingSet.BindClick(FindViewById<Button>(Resource.Id.followUs_facebookButton), vm => vm.FacebookCommand)
                .BindClick(FindViewById<Button>(Resource.Id.followUs_twitterButton), vm => vm.TwitterCommand)
                .BindClick(FindViewById<Button>(Resource.Id.followUs_instagramButton), vm => vm.InstagramCommand)
                .BindClick(FindViewById<Button>(Resource.Id.followUs_linkedInButton), vm => vm.LinkedInCommand)
                .BindClick(FindViewById<Button>(Resource.Id.followUs_telegramButton), vm => vm.TelegramCommand);
        }

        protected override void Localize(View view)
        {
            base.Localize(view);

            // The title is copied once when Localize runs, not bound, so a later change to the
            // view model's Title does not show. A null DataContext leaves the title empty.
            FindViewById<TextView>(Resource.Id.followUs_titleTextView).Text = DataContext?.Title;
            FindViewById<Button>(Resource.Id.followUs_facebookButton).Text = MobileStrings.Facebook;
            FindViewById<Button>(Resource.Id.followUs_twitterButton).Text = MobileStrings.Twitter;
            FindViewById<Button>(Resource.Id.followUs_instagramButton).Text = MobileStrings.Instagram;
            FindViewById<Button>(Resource.Id.followUs_linkedInButton).Text = MobileStrings.LinkedIn;
            FindViewById<Button>(Resource.Id.followUs_telegramButton).Text = MobileStrings.Telegram;
        }
    }
}
