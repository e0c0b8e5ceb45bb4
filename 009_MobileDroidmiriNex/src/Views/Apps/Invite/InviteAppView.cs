/*
 * Shows the invite screen as a full-screen tabbed fragment, passing its tab layout, ribbon and
 * ViewPager2 ids to the base class and turning infinite scrolling off. The help button's click
 * area is bound to the view model's ShowHelpCommand for both click and enabled state, and the
 * button's visibility is bound to IsHelpButtonVisible. Prebind also sets that visibility straight
 * from the view model and returns the default bind mode.
 */
using System.Linq.Expressions;
using Android.Content;
using Android.Views;
using Android.Widget;
using Core.Binding;
using Core.Binding.BindingContext;
using Core.Mapper;

using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.Views.Apps.CopyApp.Help;

using Core.Tools.Extensions;


using Mobile.ViewModels;


using Mobile.ViewModels.Apps.Invite.InviteTabs;

namespace Mobile.Droid.miriNex.Views.Apps.Invite
{
	public class InviteAppView : BaseFullScreenTabbedFragment<InviteAppViewModel>
	{
		protected override int LayoutId => Resource.Layout.invite_app_view;
        /// <summary>
        /// Looked up through FindViewById on every read rather than cached in a field.
        /// </summary>
        private CopyHelpButtonView HelpButtonView => FindViewById<CopyHelpButtonView>(Resource.Id.helpButtonView);
		
		protected override int TabLayoutId => Resource.Id.tabLayout;
		protected override int RibbonViewId => Resource.Id.ribbonView;
		protected override int ViewPager2Id => Resource.Id.viewPager2;
		protected override bool IsInfiniteScrollEnabled => false;

		protected override void CreateBindings(View? view, BindingDescriptionSet<BaseFragment<InviteAppViewModel>, InviteAppViewModel> bindingSet)
		{
			base.CreateBindings(view, bindingSet);
			bindingSet
				.BindClickAndEnability(HelpButtonView.ClickArea, vm => vm.ShowHelpCommand)
				.BindVisibility(HelpButtonView, vm => vm.IsHelpButtonVisible);
		}

		public override BindMode Prebind(InviteAppViewModel viewModel)
		{
			HelpButtonView.Visibility = viewModel.IsHelpButtonVisible.ToViewState();
			return BindMode.Default;
		}
	}
}
