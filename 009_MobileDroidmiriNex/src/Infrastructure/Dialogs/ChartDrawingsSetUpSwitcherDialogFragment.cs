/*
 * Shows a dialog with two shape options, a drawing shape and a default shape, plus a description
 * and an OK button. CreateBindings ties the selected state of both ring and icon pairs to one view
 * model flag and sends taps to commands. Localize fills the title and button text from localized
 * strings. Both overrides call the base version first.
 */
using Android.Widget;
using Core.Binding;
using BindingContext = Core.Binding.BindingContext;
using Google.Android.Material.Button;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Drawings.DrawingsSetUpSwitcher;
using Android.OS;
using Google.Android.Material.BottomSheet;

namespace Mobile.Droid.miriNex.Infrastructure.Dialogs
{
	public sealed class ChartDrawingsSetUpSwitcherDialogFragment : BaseDialogFragmentWithLayout<IChartDrawingsSetUpSwitcherViewModel>
	{
		protected override int LayoutId => Resource.Layout.dialog_chart_drawings_set_up_switcher;

		protected override void CreateBindings(Android.Views.View view, BindingContext.BindingDescriptionSet<BaseDialogFragmentWithLayout<IChartDrawingsSetUpSwitcherViewModel>, IChartDrawingsSetUpSwitcherViewModel> bindingSet)
		{
			// The base bindings are added to the same set before this dialog's own bindings.
			base.CreateBindings(view, bindingSet);

			// The default pair is bound to the negated flag and the drawing pair to the flag
			// itself, so only one pair is selected at a time. For example, when
			// IsDrawingShapeSelected is true, DrawingShapeRing and DrawingShapeIcon are selected
			// and both default views are not. Only the rings get click bindings; the icons do not.
			bindingSet
				.BindText(Description, vm => vm.DescriptionText)
				.BindOneWay(DefaultShapeIcon, (v, value) => v.Selected = !value, vm => vm.IsDrawingShapeSelected)
				.BindOneWay(DefaultShapeRing, (v, value) => v.Selected = !value, vm => vm.IsDrawingShapeSelected)
				.BindOneWay(DrawingShapeRing, (v, value) => v.Selected = value, vm => vm.IsDrawingShapeSelected)
				.BindOneWay(DrawingShapeIcon, (v, value) => v.Selected = value, vm => vm.IsDrawingShapeSelected)
				.BindClick(DrawingShapeRing, vm => vm.DrawingShapeCommand)
				.BindClick(DefaultShapeRing, vm => vm.DefaultShapeCommand)
				.BindClick(OkButton, vm => vm.SubmitCommand);
		}

		protected override void Localize(Android.Views.View view)
		{
			base.Localize(view);

			// The title is not bound to the view model; it is set once from localized strings.
			Title.Text = MobileStrings.ChooseDrawingMode;
			OkButton.Text = MobileStrings.OK;
		}
		
		/// <summary>
		/// Each of these properties calls FindViewById every time it is read. None of the views is
		/// cached in a field.
		/// </summary>
		private TextView Title => FindViewById<TextView>(Resource.Id.chartDrawingSetUpDialogTitle);
		private TextView Description => FindViewById<TextView>(Resource.Id.chartDrawingSetUpDialogDescription);
		private ImageView DrawingShapeRing => FindViewById<ImageView>(Resource.Id.chartDrawingSetUpDialogDrawingShapeRing);
		private ImageView DrawingShapeIcon => FindViewById<ImageView>(Resource.Id.chartDrawingSetUpDialogDrawingShapeIcon);
		private ImageView DefaultShapeRing => FindViewById<ImageView>(Resource.Id.chartDrawingSetUpDialogDefaultShapeRing);
		private ImageView DefaultShapeIcon => FindViewById<ImageView>(Resource.Id.chartDrawingSetUpDialogDefaultShapeIcon);
		private MaterialButton OkButton => FindViewById<MaterialButton>(Resource.Id.chartDrawingSetUpDialogOkButton);
	}
}
