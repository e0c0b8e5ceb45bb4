/*
 * Dialog that lists favourite chart time-frame periods and has a button that leads to the full
 * period selector. CreateBindings binds the recycler view's items to the view model's Items and
 * builds one item holder per row. It also binds the button to NavigateToTabbedPeriodSelector and
 * maps touches outside the dialog to CloseCommand. Localize sets the title and button texts. Each
 * item holder shows its title, marks it bold and selected when the item is selected, and runs the
 * item's ClickCommand on tap.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.Attributes;
using Core.Binding.BindingContext;
using Core.Binding.Core;
using Google.Android.Material.Button;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.ViewModels.Chart;
using Mobile.ViewModels;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.Droid.miriNex.Views.Chart
{
	public sealed class ShowFavoriteChartFramePeriodsDialogFragment : BaseDialogFragmentWithLayout<IShowFavoriteChartFramePeriodsDialogFragmentViewModel>
	{
		protected override int LayoutId => 2131427970;

		protected override bool IsTouchOutsideCancelable { get; } = true;

		private DecoratedRecyclerView RecyclerView => FindViewById<DecoratedRecyclerView>(2131233656);

		private TextView Title => FindViewById<TextView>(2131233657);

		private MaterialButton AllPeriodsButton => FindViewById<MaterialButton>(2131233654);

		protected override void CreateBindings(View view, BindingDescriptionSet<BaseDialogFragmentWithLayout<IShowFavoriteChartFramePeriodsDialogFragmentViewModel>, IShowFavoriteChartFramePeriodsDialogFragmentViewModel> bindingSet)
		{
			base.CreateBindings(view, bindingSet);

			// Each row is built as the item holder defined below, from the row view and the
			// binding context.
			RecyclerView.SetViewHolderCreator((itemView, context) => new ShowFavoriteChartFramePeriodsDialogFragmentItemHolder(itemView, context));

			// OneWay binding: the list follows the view model's Items, and nothing flows back.
			bindingSet.BindProperty(RecyclerView, r => r.ItemsSource, vm => vm.Items, Core.Binding.Bindings.BindingMode.OneWay);
			bindingSet.BindClickAndEnability(AllPeriodsButton, vm => vm.NavigateToTabbedPeriodSelector);

			// The target is named by a string, so the compiler does not check it against the
			// fragment's members.
			bindingSet.Bind(this).For("TouchedOutside").To((IShowFavoriteChartFramePeriodsDialogFragmentViewModel vm) => vm.CloseCommand);
		}

		protected override void Localize(View view)
		{
			base.Localize(view);

			Title.Text = LocalizedStrings.MobileStrings.SelectTimeFrameDialog_SelectPeriod;
			AllPeriodsButton.Text = LocalizedStrings.MobileStrings.AllPeriods;
		}
	}

	public class ShowFavoriteChartFramePeriodsDialogFragmentItemHolder : BaseRecyclerViewHolder<IShowFavoriteChartFramePeriodsDialogFragmentItemViewModel>
	{
		public ShowFavoriteChartFramePeriodsDialogFragmentItemHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
		{
		}

		private TextView Title => FindViewById<TextView>(2131233653);

		protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IShowFavoriteChartFramePeriodsDialogFragmentItemViewModel>, IShowFavoriteChartFramePeriodsDialogFragmentItemViewModel> bindingSet)
		{
			base.CreateBindings(view, bindingSet);

			bindingSet.BindText(Title, vm => vm.Title, Core.Binding.Bindings.BindingMode.OneWay);
			// The item's IsSelected shows both as bold text and as the TextView's Selected flag.
			bindingSet.BindTrueToBold(Title, t => t.IsSelected);
			// Tapping the title runs the item's ClickCommand, and the title's enability is bound
			// to the same command.
			bindingSet.BindClickAndEnability(Title, vm => vm.ClickCommand);
			bindingSet.BindOneWay(Title, (v, value) => { v.Selected = value; }, vm => vm.IsSelected);
			bindingSet.BindProperty(Title, v => v.Selected, vm => vm.IsSelected);
		}
	}
}
