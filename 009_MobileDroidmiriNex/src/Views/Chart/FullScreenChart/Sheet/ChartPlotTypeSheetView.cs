/*
 * Shows five chart plot-type images in a sheet and keeps them in step with
 * IChartPlotTypeSheetViewModel. Each image runs its own Set…Command on click, and each is marked
 * Selected only while SelectedChartPlotType equals its own ChartPlotType. All five read the same
 * property, so changing it re-evaluates every image together.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using AndroidX.Lifecycle;
using Core.Binding;
using Google.Android.Material.BottomSheet;
using Mobile.Domain.Chart;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using BindingContext = Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet;

/// <summary>
/// Register exposes the class to the Java side under this name, so layout XML can refer to the view
/// by it.
/// </summary>
[Register("mirinex.ChartPlotTypeSheetView")]
public sealed class ChartPlotTypeSheetView : BindableConstraintView<ChartPlotTypeSheetView, IChartPlotTypeSheetViewModel>
{
    /// <summary>
    /// Used when the view is built in code; passes a null attribute set to the base.
    /// </summary>
    public ChartPlotTypeSheetView(Context context) : base(context, null)
    {
    }

    /// <summary>
    /// Used when the view is inflated from layout XML with attributes.
    /// </summary>
    public ChartPlotTypeSheetView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
    {
    }

    public override InflatePriority InflatePriority => InflatePriority.High;

    protected override int LayoutId => Resource.Layout.view_chart_plot_type_sheet;

    /// <summary>
    /// Each of these properties runs FindViewById on every access against the layout named by
    /// LayoutId. They resolve only after that layout has been inflated.
    /// </summary>
    private ImageView BarsImageView => FindViewById<ImageView>(Resource.Id.view_chart_plot_type_sheet_bars);
    private ImageView CandleSticksImageView => FindViewById<ImageView>(Resource.Id.view_chart_plot_type_sheet_candleSticks);
    private ImageView LineImageView => FindViewById<ImageView>(Resource.Id.view_chart_plot_type_sheet_line);
    private ImageView DotsImageView => FindViewById<ImageView>(Resource.Id.view_chart_plot_type_sheet_dots);
    private ImageView AreaImageView => FindViewById<ImageView>(Resource.Id.view_chart_plot_type_sheet_area);

    protected override void CreateBindings(BindingContext.BindingDescriptionSet<ChartPlotTypeSheetView, IChartPlotTypeSheetViewModel> bindingSet)
    {
        // The base bindings are registered first, and the image bindings below are added to the
        // same set.
        base.CreateBindings(bindingSet);

        // The IgnoreQuickClick variant ties both click and enabled state to SetBarsCommand. The
        // chained one-way binding sets Selected from SelectedChartPlotType. For example, a value
        // of Bar selects this image, and the four other comparisons below clear the rest.
        bindingSet.BindClickAndEnabilityIgnoreQuickClick(BarsImageView, vm => vm.SetBarsCommand)
            .BindOneWay(BarsImageView, (v, value) => v.Selected = value == ChartPlotType.Bar,
                vm => vm.SelectedChartPlotType);
        
        // Same pattern for candlesticks: the image is Selected only when the value is
        // ChartPlotType.CandleStick.
        bindingSet.BindClickAndEnabilityIgnoreQuickClick(CandleSticksImageView, vm => vm.SetCandleSticksCommand)
            .BindOneWay(CandleSticksImageView, (v, value) => v.Selected = value == ChartPlotType.CandleStick,
                vm => vm.SelectedChartPlotType);
        
        // Line plot: the image is Selected only for ChartPlotType.Line.
        bindingSet.BindClickAndEnabilityIgnoreQuickClick(LineImageView, vm => vm.SetLineCommand)
            .BindOneWay(LineImageView, (v, value) => v.Selected = value == ChartPlotType.Line,
                vm => vm.SelectedChartPlotType);
        
        // Dot plot: the image is Selected only for ChartPlotType.Dot.
        bindingSet.BindClickAndEnabilityIgnoreQuickClick(DotsImageView, vm => vm.SetDotsCommand)
            .BindOneWay(DotsImageView, (v, value) => v.Selected = value == ChartPlotType.Dot,
                vm => vm.SelectedChartPlotType);
        
        // Area plot: the image is Selected only for ChartPlotType.Area.
        bindingSet.BindClickAndEnabilityIgnoreQuickClick(AreaImageView, vm => vm.SetAreaCommand)
            .BindOneWay(AreaImageView, (v, value) => v.Selected = value == ChartPlotType.Area,
                vm => vm.SelectedChartPlotType);

    }
}
