/*
 * Binds the ribbon's title text and click, and the close button's click and visibility. All of
 * these bindings use paths that go through the view model's CurrentViewModel.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.FluidOnBoardingRibbon;

namespace Mobile.Droid.miriNex.Views.Main;

/// <summary>
/// The onboarding ribbon above a tabbed page: the current item's title, a tap runs the item, and
/// the close button hides it.
/// </summary>
public class FluidOnBoardingRibbonView : BindableView<FluidOnBoardingRibbonView, IFluidOnBoardingRibbonViewModel>
{
	public FluidOnBoardingRibbonView(Context context, IAttributeSet attrs = null) : base(context, attrs)
	{
	}

	protected override int LayoutId => Resource.Layout.fluid_onboarding_ribbon_view;

	/// <summary>
	/// Both views are looked up on every access rather than cached.
	/// </summary>
	private TextView TitleTextView => FindViewById<TextView>(Resource.Id.fluid_onboarding_ribbon_title);
	private ImageView CloseButton => FindViewById<ImageView>(Resource.Id.fluid_onboarding_ribbon_close_button);

	protected override void CreateBindings(BindingDescriptionSet<FluidOnBoardingRibbonView, IFluidOnBoardingRibbonViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		// The title itself is the tap target that runs the onboarding action; there is no separate
		// button for it.
		bindingSet
			.BindText(TitleTextView, vm => vm.CurrentViewModel.Title)
			.BindClick(TitleTextView, vm => vm.CurrentViewModel.TryToExecuteOnBoardingCommand)
			.BindClick(CloseButton, vm => vm.CurrentViewModel.HideOnBoardingCommand)
			.BindVisibility(CloseButton, vm => vm.CurrentViewModel.IsCloseButtonVisible);
	}
}
