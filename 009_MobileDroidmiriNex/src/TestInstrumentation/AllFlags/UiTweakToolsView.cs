/*
 * Full-screen test tool screen with two numeric fields, both bound two-way to the view model. One
 * edits the zoom scroll ratio; the other edits how many motion events in a row are needed before
 * scrolling starts.
 */
using Android.Views;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.ViewModels.TestTools.UiTweakTools;

namespace Mobile.Droid.miriNex.TestInstrumentation.AllFlags;

public class UiTweakToolsView : BaseFullScreenFragment<UiTweakToolsViewModel>
{
	protected override int LayoutId => Resource.Layout.uiTweakToolsView;

	protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<UiTweakToolsViewModel>, UiTweakToolsViewModel> bindingSet)
	{
		base.CreateBindings(view, bindingSet);

		// Precision is set in code rather than bound: five decimals for the ratio and none for the
		// event count, which keeps the count a whole number.
		ValueMaterialNumericControl.MaxDigitsAfterDot = 5;
		ScrollEventsMaterialNumericControl.MaxDigitsAfterDot = 0;

		bindingSet.BindProperty(ValueMaterialNumericControl, v => v.Value, vm => vm.ZoomScrollRatio, BindingMode.TwoWay)
			.BindProperty(ScrollEventsMaterialNumericControl, v => v.Value, vm => vm.MotionEventsInARowToStartScrolling, BindingMode.TwoWay);
	}

	private MaterialNumericControl ValueMaterialNumericControl => FindViewById<MaterialNumericControl>(Resource.Id.valueMaterialNumericControl);

	private MaterialNumericControl ScrollEventsMaterialNumericControl => FindViewById<MaterialNumericControl>(Resource.Id.scrollEventsMaterialNumericControl);
}
