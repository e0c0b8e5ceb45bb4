/*
 * Tab fragment that shows an embedded chart. The chart view takes the view model's ChartViewModel
 * as its data context, and the top-buttons strip takes the whole tab view model. A double click on
 * the chart runs the full-screen chart command.
 */
using Android.Runtime;
using Mobile.Droid.miriNex.Views.Chart;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;
using Mobile.Droid.miriNex.Extensions;
using Core.Binding.BindingContext;
using Android.Views;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions.Modify;

public class ModifyPositionChartTabView : TabFragment<ModifyPositionChartTabViewModel>
{
    protected override int LayoutId => Resource.Layout.ModifyPositionChartTabView;

    /// <summary>
    /// FindViewById runs on every access of this property and the next; the result is not cached in
    /// a field.
    /// </summary>
    private EmbeddedChartView ChartView => FindViewById<EmbeddedChartView>(Resource.Id.EmbeddedChartView);
    private EmbeddedChartTopButtonsView EmbeddedChartTopButtonsView => FindViewById<EmbeddedChartTopButtonsView>(Resource.Id.EmbeddedChartTopButtonsView);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ModifyPositionChartTabViewModel>, ModifyPositionChartTabViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet.BindDataContext(ChartView, vm => vm.ChartViewModel);

        // The buttons strip gets the tab view model itself, not a child model, so it binds against
        // the tab's own members.
        bindingSet.BindDataContext(EmbeddedChartTopButtonsView, vm => vm);

        bindingSet.BindDoubleClick(ChartView, vm => vm.ShowFullScreenChartCommand);
    }
}
