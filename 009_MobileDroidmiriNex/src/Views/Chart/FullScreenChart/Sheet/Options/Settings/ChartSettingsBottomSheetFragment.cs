/*
 * Hosts the chart settings web app inside a bottom sheet. OnLayoutCreated takes a cached web view
 * wrapper for WebAppKind.ChartSettings and puts it into the sheet's frame container. The toolbar
 * shows a localized title on the left and a tutorial button on the right. That button's clicks are
 * bound to ShowTutorialCommand.
 */
using Mobile.Droid.Infrastructure;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Services.WebViews;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartSettings;
using Mobile.ViewModels.Services.WebViews;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Options.Settings;

public sealed class ChartSettingsBottomSheetFragment : BaseBottomSheetFragment<IChartSettingsBottomSheetViewModel>
{
    /// <summary>
    /// The sheet reports 0.4 as the share of full height it takes.
    /// </summary>
    public override float PartOfFullHeightTakenByBottomSheet => 0.4f;

    protected override int LayoutId => Resource.Layout.ChartSettingsBottomSheetFragment;

    private FrameLayout WebViewContainer => FindViewById<FrameLayout>(Resource.Id.ChartSettingsChartContainer);

    /// <summary>
    /// Starts as null! and is only assigned in OnLayoutCreated, so any use before that would find
    /// it unset.
    /// </summary>
    private DroidWebViewWrapper _webViewWrapper = null!;
    
    protected override View CreateToolbarTitleView()
    {
        return MobileStrings.ChartSettings.ToTextView(Context);
    }

    protected override View CreateToolbarRightView()
    {
        return new ChartTutorialButton(Context);
    }

    protected override void OnLayoutCreated()
    {
        base.OnLayoutCreated();
        
        // The wrapper comes from the shared cache service keyed by the web app kind, not built per
        // fragment.
        _webViewWrapper = DroidInfrastructureServices.DroidWebViewsCacheService.GetOrInitialize(WebAppKind.ChartSettings);
        
        // With mapWebViewHeightToItsContainer set to true, the web view's height is tied to the
        // container's height.
        _webViewWrapper.AddWebViewToContainer(WebViewContainer.NotNull("container != null"), mapWebViewHeightToItsContainer: true);
    }

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IChartSettingsBottomSheetViewModel>, IChartSettingsBottomSheetViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);
 
        // Clicks are bound on the toolbar's right view, built in CreateToolbarRightView as the
        // tutorial button.
        bindingSet.BindClick(ToolbarRightView, x => x.ShowTutorialCommand);
    }
}
