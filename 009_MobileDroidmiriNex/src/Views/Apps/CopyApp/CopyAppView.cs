using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Apps.CopyApp.Help;
using Mobile.Droid.Infrastructure.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp
{
	/// <summary>
	/// The copy app's tabs with the help button, which the broker configuration shows or hides; on an account shared with the
	/// user, a line that copying is not available there in place of the tabs.
	/// </summary>
	public class CopyAppView : BaseFullScreenTabbedFragment<ICopyAppViewModel>
	{
		protected override int LayoutId => Resource.Layout.copy_app_view;

		protected override int TabLayoutId => Resource.Id.copyAppTabLayout;
		protected override int RibbonViewId => Resource.Id.copyAppRibbonView;
		protected override int ViewPager2Id => Resource.Id.copyAppViewPager2;

		private CopyHelpButtonView HelpButtonView => FindViewById<CopyHelpButtonView>(Resource.Id.copyAppHelpButtonView);

		protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ICopyAppViewModel>, ICopyAppViewModel> bindingSet)
		{
			base.CreateBindings(view, bindingSet);

			bindingSet
				.BindClickAndEnability(HelpButtonView.ClickArea, vm => vm.ShowHelpCommand)
				.BindVisibility(HelpButtonView, vm => vm.IsCopyHelpButtonVisible)
				.BindVisibility(FindViewById<TextView>(Resource.Id.copyAppNotAvailableTextView), vm => vm.ShowNotAvailableForSharedAccounts)
				.BindInvertedVisibility(FindViewById<View>(TabLayoutId), vm => vm.ShowNotAvailableForSharedAccounts)
				.BindInvertedVisibility(FindViewById<View>(ViewPager2Id), vm => vm.ShowNotAvailableForSharedAccounts);
			FindViewById<TextView>(Resource.Id.copyAppNotAvailableTextView).Text = MobileStrings.CopyTradingIsNotAvailableForSharedAccounts;
		}

		/// <summary>
		/// The help button's visibility is set before the bindings apply, so it does not flash.
		/// </summary>
		public override BindMode Prebind(ICopyAppViewModel viewModel)
		{
			HelpButtonView.Visibility = viewModel.IsCopyHelpButtonVisible.ToViewState();
			return base.Prebind(viewModel);
		}
	}
}
