/*
 * Hosts the chart colour settings bottom sheet: a tab strip over a ViewPager2 whose pages come
 * from ChartColorsBottomSheetRecyclerViewAdapter, plus one colour-and-opacity control and a reset
 * button. The adapter is created in OnAttach, which Android calls before the fragment's view
 * exists. The bindings then feed it the tab list, the selected tab and the view model. Whenever
 * Tabs changes or the data context changes, ConnectAdapterAndViewPager wires the adapter to the
 * pager and replaces the TabLayoutMediator. OnLayoutDestroy removes the handler and detaches the
 * mediator.
 */
using System;
using Android.Content;
using Android.Views;
using AndroidX.DrawerLayout.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Google.Android.Material.Tabs;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.Drawings.Settings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Instrumentation.Collections;
using AndroidXFragment = AndroidX.Fragment.App.Fragment;
using AndroidXViewPager2 = AndroidX.ViewPager2.Widget.ViewPager2;
using ILogger = Core.Tools.Application.Instrumentation.Log.ILogger;
using LoggerFactory = Core.Tools.Application.Instrumentation.Log.LoggerFactory;
using Mobile.LocalizedStrings;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Options.ColorSettings;

public sealed class ChartColorsBottomSheetFragment : BaseBottomSheetFragment<IChartColorsBottomSheetViewModel>
{
    /// <summary>
    /// Kept so that the previous mediator can be detached before a new one is attached, and again
    /// when the layout is destroyed.
    /// </summary>
    private TabLayoutMediator? _tabLayoutMediator;

    #region Properties

    /// <summary>
    /// The sheet asks for 35% of the full height and cannot be expanded beyond that.
    /// </summary>
    public override float PartOfFullHeightTakenByBottomSheet => 0.35f;

    public override float MinHeight => 300;

    protected override int LayoutId => Resource.Layout.FragmentChartColorsBottomSheet;

    private ChartColorsBottomSheetRecyclerViewAdapter? Adapter { get; set; }

    public override bool IsExpandable => false;

    #endregion

    protected override View CreateToolbarTitleView()
    {
        return MobileStrings.ChartColourSettings.ToTextView(Context!);
    }

    protected override View CreateToolbarRightView()
    {
        var resetView = Resource.Drawable.ic_details.ToImageView(true, Context!);
        resetView.Id = Resource.Id.ChartColorsResetButton;
        return resetView;
    }

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IChartColorsBottomSheetViewModel>, IChartColorsBottomSheetViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // The adapter receives the tab collection, the selected tab and the whole view model. Its
        // ItemCount depends on the view model's ExcludedTabsCount.
        bindingSet
            .BindProperty(Adapter, v => v.TabItems, vm => vm.Tabs, BindingMode.OneWay)
            .BindProperty(Adapter, v => v.SelectedColorParametersTabViewModel, vm => vm.SelectedTab, BindingMode.Default)
            .BindProperty(Adapter, v => v.ViewModel, vm => vm, BindingMode.OneWay)
            .BindOneWay(this, (fragment, _) => fragment.OnTabsReady(), vm => vm.Tabs)
            .BindDataContext(ColorAndOpacityControl, v => v.SelectedTab.SelectedParameter.ColorAndOpacityRowParameterViewModel)
            .BindClick(ToolbarRightView, v => v.ResetColorsCommand);
    }

    private void OnTabsReady()
    {
        ConnectAdapterAndViewPager();
    }

    public override void OnAttach(Context context)
    {
        base.OnAttach(context);
        Adapter = new ChartColorsBottomSheetRecyclerViewAdapter();
    }

    protected override void OnLayoutCreated()
    {
        base.OnLayoutCreated();
        // The handler is subscribed here and removed in OnLayoutDestroy, so that it lives only as
        // long as the layout.
        BindingContext.DataContextChanged += OnDataContextChanged;
    }

    private void OnDataContextChanged(object? sender, EventArgs e)
    {
        ConnectAdapterAndViewPager();
    }

    protected override void OnLayoutDestroy()
    {
        BindingContext.DataContextChanged -= OnDataContextChanged;
        _tabLayoutMediator?.Detach();
        _tabLayoutMediator = null;

        base.OnLayoutDestroy();
    }

    /// <summary>
    /// Returns without doing anything while the tab layout or pager is not in the layout. The old
    /// mediator is detached first, so only one mediator drives the tabs at a time.
    /// </summary>
    private void ConnectAdapterAndViewPager()
    {
        if (ViewPager2 is null || TabLayout is null)
            return;

        ViewPager2.Adapter = Adapter;
        
        if (Adapter is not null)
            Adapter.ViewPager2 = ViewPager2;

        _tabLayoutMediator?.Detach();
        _tabLayoutMediator = null;

        // The strategy captures the DataContext at construction time. A change of data context
        // therefore needs a new mediator, which is why this also runs from OnDataContextChanged.
        _tabLayoutMediator = new TabLayoutMediator(TabLayout, ViewPager2, new ChartColorsBottomSheetTabConfigurationStrategy(DataContext));
        _tabLayoutMediator.Attach();
    }

    /// <summary>
    /// These views are looked up on every access, so they return null when the layout is not
    /// present.
    /// </summary>
    private TabLayout? TabLayout => FindViewById<TabLayout>(Resource.Id.TabLayout);
    private AndroidXViewPager2? ViewPager2 => FindViewById<AndroidXViewPager2>(Resource.Id.ViewPager2);
    private ColorAndOpacityControl? ColorAndOpacityControl => FindViewById<ColorAndOpacityControl>(Resource.Id.ColorAndOpacityControl);
}
