/*
 * Shows a drawing's parameters as a sheet: a horizontal row with one entry per parameter, and
 * under it a list of the parameters that the selected entry contains. It reuses the calculation
 * settings sheet layout. Once the layout is inflated, OnLayoutReady gives the row its view
 * factory. CreateBindings then links the row, the list and the list's visibility to the view
 * model.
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
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet
{
    /// <summary>
    /// A drawing parameters sheet in the calculation settings sheet's form (the risk/reward drawing's order settings and
    /// drawing settings sheets): its entries in a row, and below them the parameters of the selected one.
    /// </summary>
    [Register("mirinex.DrawingParametersSheetView")]
    public sealed class DrawingParametersSheetView : BindableConstraintView<DrawingParametersSheetView, IDrawingParametersSheetViewModel>
    {
        public DrawingParametersSheetView(Context context, IAttributeSet attributeSet = null)
            : base(context, attributeSet)
        {
        }

        public override InflatePriority InflatePriority => InflatePriority.High;

        /// <summary>
        /// The layout must contain ParametersItemsControl and
        /// SelectedParameterDecoratedRecyclerView, because the two lookup properties below search
        /// for those ids.
        /// </summary>
        protected override int LayoutId => Resource.Layout.FullScreenChartCalculationSettingsSheetView;

        protected override void OnLayoutReady()
        {
            base.OnLayoutReady();

            // The row builds one DrawingParametersSheetParameterView per item and passes the item
            // in as its DataContext. The cast means every entry in Parameters must be an
            // IDrawingParametersSheetParameterViewModel.
            HorizontalItemsControl.SetViewFactory((viewModel, context) =>
                new DrawingParametersSheetParameterView(context) { DataContext = (IDrawingParametersSheetParameterViewModel)viewModel });
        }

        protected override void CreateBindings(Core.Binding.BindingContext.BindingDescriptionSet<DrawingParametersSheetView, IDrawingParametersSheetViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // The template selector is set before the items source is bound, so the list's first
            // rows are already built through it.
            SelectedParameterDecoratedRecyclerView.SetItemTemplateSelector(new DrawingItemTemplateSelector(null));
            // The selected parameter's contained parameters fill the list. The list is hidden
            // while nothing is selected, so an empty list never shows under the row.
            bindingSet.BindProperty(HorizontalItemsControl, v => v.ItemsSource, vm => vm.Parameters)
                      .BindItemsSource(SelectedParameterDecoratedRecyclerView, vm => vm.SelectedParameter.ContainedParameters)
                      .BindVisibility(SelectedParameterDecoratedRecyclerView, vm => vm.SelectedParameter, parameter => parameter is not null);
        }

        /// <summary>
        /// FindViewById runs on every access, so each use looks the view up again.
        /// </summary>
        private HorizontalItemsControl HorizontalItemsControl => FindViewById<HorizontalItemsControl>(Resource.Id.ParametersItemsControl);

        private DecoratedRecyclerView SelectedParameterDecoratedRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.SelectedParameterDecoratedRecyclerView);
    }
}
