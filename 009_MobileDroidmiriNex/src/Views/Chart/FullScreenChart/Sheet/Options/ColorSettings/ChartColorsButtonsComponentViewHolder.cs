/*
 * Wraps one ChartColorsButtonsComponent as a ViewPager2 page and binds a colour tab view model to
 * it as its DataContext.
 */
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Options.ColorSettings;

public class ChartColorsButtonsComponentViewHolder : RecyclerView.ViewHolder
{
    private readonly IBindable<IChartColorSettingsTabViewModel> _view;

    public ChartColorsButtonsComponentViewHolder(ChartColorsButtonsComponent chartColorsButtonsComponent) : base(chartColorsButtonsComponent)
    {
        _view = chartColorsButtonsComponent;
        // ViewPager2 requires each page to fill the whole pager, so both dimensions are set to
        // MatchParent.
        chartColorsButtonsComponent.LayoutParameters = new ConstraintLayout.LayoutParams(
            ViewGroup.LayoutParams.MatchParent,
            ViewGroup.LayoutParams.MatchParent
        );
    }

    public void Bind(IChartColorSettingsTabViewModel viewModel)
    {
        _view.DataContext = viewModel;
    }
}
