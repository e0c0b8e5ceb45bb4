/*
 * Builds the calculation settings sheet of the full screen chart: a horizontal strip of parameter
 * cells bound to Parameters, and below it a list of the contained parameters of SelectedParameter.
 * The list is shown only while a parameter is selected. The strip's view factory is installed in
 * OnLayoutReady, and the list's template selector is set in CreateBindings just before its items
 * source is bound.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.Drawings.Settings;
using Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Drawings;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet
{
    /// <summary>
    /// Register gives the class a fixed Java name, so layouts and the Android runtime can refer to
    /// it by that name.
    /// </summary>
    [Register("ctrader.FullScreenChartCalculationSettingsSheetView")]
    public sealed class FullScreenChartCalculationSettingsSheetView : BindableConstraintView<FullScreenChartCalculationSettingsSheetView, ICalculationSettingsSheetViewModel>
    {
        public FullScreenChartCalculationSettingsSheetView(Context context, IAttributeSet attributeSet = null)
            : base(context, attributeSet)
        {
        }

        public override InflatePriority InflatePriority => InflatePriority.High;

        protected override int LayoutId => Resource.Layout.FullScreenChartCalculationSettingsSheetView;

        protected override void OnLayoutReady()
        {
            base.OnLayoutReady();

            HorizontalItemsControl.SetViewFactory(ViewFactory);
        }

        private static View ViewFactory(object viewModel, Context context)
        {
            // Every item in Parameters must implement IDrawingParametersSheetParameterViewModel;
            // any other item type throws, so this strip cannot mix in text or toggle cells.
            if (viewModel is IDrawingParametersSheetParameterViewModel parameterViewModel)
            {
                return new DrawingParametersSheetParameterView(context) { DataContext = parameterViewModel };
            }

            throw new System.InvalidOperationException();
        }

        protected override void CreateBindings(Core.Binding.BindingContext.BindingDescriptionSet<FullScreenChartCalculationSettingsSheetView, ICalculationSettingsSheetViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            SelectedParameterDecoratedRecyclerView.SetItemTemplateSelector(new DrawingItemTemplateSelector(null));
            // Both list bindings read SelectedParameter, so selecting a different parameter swaps
            // the list's items and updates its visibility together.
            bindingSet.BindProperty(HorizontalItemsControl, v => v.ItemsSource, vm => vm.Parameters)
                      .BindItemsSource(SelectedParameterDecoratedRecyclerView, vm => vm.SelectedParameter.ContainedParameters)
                      .BindVisibility(SelectedParameterDecoratedRecyclerView, vm => vm.SelectedParameter, parameter => parameter is not null);
        }

        private HorizontalItemsControl HorizontalItemsControl => FindViewById<HorizontalItemsControl>(Resource.Id.ParametersItemsControl);

        private DecoratedRecyclerView SelectedParameterDecoratedRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.SelectedParameterDecoratedRecyclerView);
    }
}
