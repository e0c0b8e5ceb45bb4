/*
 * A full-screen page with the details of one signal. It binds the signal's term, story title,
 * summary, details and publish time to text views. It also gives the signal's trade view model to
 * an embedded TargetTradeView, which shows the trade controls for its symbol.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.Targets.ActionSheet;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Details;

namespace Mobile.Droid.miriNex.Views.Chart.Targets.TradingCentral;

/// <summary>
/// A Trading Central signal's page (from the chart's target sheet, and a blotter target card's details): its term,
/// story title, summary and details, publish time, and the trade controls of its symbol.
/// </summary>
public class TradingCentralTargetDetailsView : BaseFullScreenFragment<TradingCentralTargetDetailsViewModel>
{
    protected override int LayoutId => Resource.Layout.trading_central_target_details_view;

    /// <summary>
    /// Each view is looked up by id on every access. The layout must contain all six ids, or the
    /// bindings get null targets.
    /// </summary>
    private TextView TermTextView => FindViewById<TextView>(Resource.Id.targetDetailsTermTextView);
    private TextView StoryTitleTextView => FindViewById<TextView>(Resource.Id.targetDetailsStoryTitleTextView);
    private TextView StorySummaryTextView => FindViewById<TextView>(Resource.Id.targetDetailsStorySummaryTextView);
    private TextView StoryDetailsTextView => FindViewById<TextView>(Resource.Id.targetDetailsStoryDetailsTextView);
    private TextView PublishTimeTextView => FindViewById<TextView>(Resource.Id.targetDetailsPublishTimeTextView);
    private TargetTradeView TargetTradeView => FindViewById<TargetTradeView>(Resource.Id.target_trade_view);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<TradingCentralTargetDetailsViewModel>, TradingCentralTargetDetailsViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // All bindings follow the view model. The page sets no text of its own.
        bindingSet.BindText(TermTextView, vm => vm.Term)
            .BindText(StoryTitleTextView, vm => vm.StoryTitle)
            .BindText(StorySummaryTextView, vm => vm.StorySummary)
            .BindText(StoryDetailsTextView, vm => vm.StoryDetails)
            .BindText(PublishTimeTextView, vm => vm.PublishTime)
            .BindDataContext(TargetTradeView, vm => vm.TradeViewModel);
    }
}
