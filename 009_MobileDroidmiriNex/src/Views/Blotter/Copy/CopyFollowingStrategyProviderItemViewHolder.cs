/*
 * Shows one copy-following strategy item inside a recycler list, with its views inflated from a
 * view stub. The title and time are written straight onto the views in the preview step.
 * CreateBindings then ties the view model to the account icon, the ROI text and colour, the chart
 * data, the strategy, account and investment fields, and the details button. The chart container
 * depends on two bound flags, and both must be true before it is shown. Each flag's setter
 * recomputes the visibility at once, so the two flags can arrive in either order.
 */
using Android.Views;
using A = Android.Widget;
using Core.Binding;
using Core.Binding.BindingContext;
using Mobile.Domain.Account;
using Mobile.Domain.Copy.Roi;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Apps.CopyApp.RoiChart;
using Mobile.Droid.miriNex.Views.Blotter.Converters;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Blotter.Items.Copy;
using Mobile.ViewModels.Converters;

namespace Mobile.Droid.miriNex.Views.Blotter.Copy;

public class CopyFollowingStrategyProviderItemViewHolder : RecyclerViewHolderWithViewStub<ICopyFollowingViewModel>
{
    /// <summary>
    /// Backs IsChartVisible; it is read together with _roiChartHasData whenever chart visibility is
    /// applied.
    /// </summary>
    private bool _isChartVisible;
    private bool _roiChartHasData;

    public CopyFollowingStrategyProviderItemViewHolder(View view, IAndroidBindingContext context)
        : base(view, context)
    {
    }

    /// <summary>
    /// Names the view stub whose inflated layout holds every view looked up below.
    /// </summary>
    protected override int ViewStubResourceId => Resource.Id.copy_strategy_following_stub;

    /// <summary>
    /// Each of these lookups searches the view again on every access instead of caching it, and the
    /// null-forgiving operator assumes the id exists in the stub's layout.
    /// </summary>
    private A.ImageView IconView => FindViewById<A.ImageView>(Resource.Id.icon_view)!;

    private A.TextView TitleTextView => FindViewById<A.TextView>(Resource.Id.title_text_view)!;

    private A.TextView TimeTextView => FindViewById<A.TextView>(Resource.Id.time_text_view)!;

    private A.TextView RoiTextView => FindTextViewById(Resource.Id.roi_text_view);

    private A.TextView RoiValueTextView => FindTextViewById(Resource.Id.roi_value_text_view);

    private RoiChartCanvasView BlotterRoiChartCanvasView => FindViewById<RoiChartCanvasView>(Resource.Id.blotter_roi_chart_canvas_view)!;

    private A.TextView StrategyNameTextView => FindTextViewById(Resource.Id.strategy_name_text_view);

    private A.TextView StrategyNameValueTextView => FindTextViewById(Resource.Id.strategy_name_value_text_view);

    private A.TextView CopyTradingAccountTextView => FindTextViewById(Resource.Id.copy_trading_account_text_view);

    private A.TextView CopyTradingAccountValueTextView => FindTextViewById(Resource.Id.copy_trading_account_value_text_view);

    private A.TextView CurrentInvestmentTextView => FindTextViewById(Resource.Id.current_investment_text_view);

    private A.TextView CurrentInvestmentValueTextView => FindTextViewById(Resource.Id.current_investment_value_text_view);

    private A.Button ShowDetailsButton => FindViewById<A.Button>(Resource.Id.show_details_button)!;

    private View ChartContainerView => FindViewById<View>(Resource.Id.chart_container_view)!;

    private A.ImageView StartFollowingImageView => FindViewById<A.ImageView>(Resource.Id.start_following_image_view)!;

    public bool IsChartVisible
    {
        get => _isChartVisible;
        // Reapplies visibility on every set, including when the value is unchanged.
        set
        {
            _isChartVisible = value;
            ApplyChartVisibility();
        }
    }

    public bool RoiChartHasData
    {
        get => _roiChartHasData;
        set
        {
            _roiChartHasData = value;
            ApplyChartVisibility();
        }
    }

    private void ApplyChartVisibility()
    {
        // For example, IsChartVisible true with RoiChartHasData false gives Gone, and only true
        // and true gives Visible.
        ChartContainerView.Visibility = IsChartVisible && RoiChartHasData ? ViewStates.Visible : ViewStates.Gone;
    }

    protected override void OnUpdatePreview(ICopyFollowingViewModel viewModel)
    {
        TitleTextView.Text = viewModel.Title;
        TimeTextView.Text = viewModel.TimeViewModel.Value;
    }

    protected override void Localize()
    {
        base.Localize();

        // The ROI label is a fixed literal, while the other labels come from MobileStrings.
        RoiTextView.Text = "ROI";
        StrategyNameTextView.Text = MobileStrings.StrategyName;
        CopyTradingAccountTextView.Text = MobileStrings.CopyTradingAccount;
        CurrentInvestmentTextView.Text = MobileStrings.CurrentInvestment;
    }

    protected override void CreateBindings(BindingDescriptionSet<RecyclerViewHolderWithViewStub<ICopyFollowingViewModel>, ICopyFollowingViewModel>
        bindingSet)
    {
        // Base bindings are registered before this item's own bindings.
        base.CreateBindings(bindingSet);

        bindingSet.BindBackgroundResourceId(IconView, vm => vm.ContentViewModel.EnvironmentType, EnvironmentTypeToCopyImageIdConverter.Instance);
        bindingSet.BindText(TitleTextView, vm => vm.Title);
        bindingSet.BindText(TimeTextView, vm => vm.TimeViewModel.Value);
        bindingSet.BindText(RoiValueTextView, vm => vm.ContentViewModel.AllTimeTwroiRate, RoiValueInRateToFormattedStringConverter.Instance);
        // The colour converter is built with the text view it colours, so each holder gets its own
        // converter instance.
        bindingSet.BindTextColor(RoiValueTextView, vm => vm.ContentViewModel.AllTimeTwroiRate, new EquityToColorConverter(RoiValueTextView));
        bindingSet.BindProperty(BlotterRoiChartCanvasView, v => v.Rois, vm => vm.ContentViewModel.Rois);
        bindingSet.BindProperty(BlotterRoiChartCanvasView, v => v.IsLive, vm => vm.ContentViewModel.EnvironmentType, EnvironmentTypeToIsLiveConverter.Instance);

        // Demo maps to the demo indicator, and every other environment type maps to the live
        // indicator.
        bindingSet.BindDrawableId(StartFollowingImageView, vm => vm.ContentViewModel.EnvironmentType,
            environmentType => environmentType == EnvironmentType.Demo ? Resource.Drawable.ic_demo_account_indicator : Resource.Drawable.ic_live_account_indicator);

        // The indicator's inverted visibility follows only the view model's IsChartVisible. If
        // that flag is true but the ROI data flag is false, neither the chart nor the indicator is
        // shown.
        bindingSet.BindProperty(this, v => v.IsChartVisible, vm => vm.IsChartVisible)
            .BindProperty(this, v => v.RoiChartHasData, vm => vm.ContentViewModel.IsRoiChartVisible)
            .BindInvertedVisibility(StartFollowingImageView, vm => vm.IsChartVisible);

        bindingSet.BindText(StrategyNameValueTextView, vm => vm.ContentViewModel.StrategyProviderName);
        bindingSet.BindText(CopyTradingAccountValueTextView, vm => vm.ContentViewModel.CopyTradingAccount);
        bindingSet.BindText(CurrentInvestmentValueTextView, vm => vm.ContentViewModel.CurrentInvestment);
        // The label and its value share one flag, so they appear and hide together.
        bindingSet.BindVisibility(CurrentInvestmentTextView, vm => vm.ContentViewModel.IsCurrentInvestmentVisible);
        bindingSet.BindVisibility(CurrentInvestmentValueTextView, vm => vm.ContentViewModel.IsCurrentInvestmentVisible);
        bindingSet.BindText(ShowDetailsButton, vm => vm.ShowDetailsText);
        // One command drives both the click handling and whether the button is enabled.
        bindingSet.BindClickAndEnability(ShowDetailsButton, vm => vm.ShowDetailsCommand);
    }

    /// <summary>
    /// Shared shortcut for the text views, keeping the same null-forgiving assumption as the other
    /// lookups.
    /// </summary>
    private A.TextView FindTextViewById(int id)
    {
        return FindViewById<A.TextView>(id)!;
    }
    
    public override void OnAttachedToWindow()
    {
        base.OnAttachedToWindow();
        // Asks the ROI value text view to be laid out again once the holder's view is attached to
        // a window.
        RoiValueTextView?.RequestLayout();
    }
}
