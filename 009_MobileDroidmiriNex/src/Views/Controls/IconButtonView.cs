/*
 * A single toolbar icon button bound to an IToolbarItemViewModel, built from the icon_button_view
 * layout.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.Droid.miriNex.Views.Controls;

public class IconButtonView : BindableView<IconButtonView, IToolbarItemViewModel>
{
	public IconButtonView(Context context) : base(context, null)
	{
	}

	protected override int LayoutId => Resource.Layout.icon_button_view;

	protected override void CreateBindings(BindingDescriptionSet<IconButtonView, IToolbarItemViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		var button = FindViewById<Button>(Resource.Id.btn);

		// A hidden item collapses to Gone. Clicking runs Command, which also sets whether the
		// button is enabled, and the background image comes from the item's Kind.
		bindingSet
			.BindVisibility(this, vm => vm.IsVisible, TrueToVisibleFalseToGoneConverter.Instance)
			.BindClickAndEnability(button, vm => vm.Command)
			.BindBackgroundResourceId(button, vm => vm.Kind, TabToolbarItemKindToImageConverter.Instance);
	}
}
