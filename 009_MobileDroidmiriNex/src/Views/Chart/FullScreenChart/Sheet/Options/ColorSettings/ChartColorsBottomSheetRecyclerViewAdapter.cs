/*
 * Supplies the pages of the colour settings ViewPager2, one page per tab. Each page is a
 * ChartColorsButtonsComponent bound to that tab's view model. The page count comes from the
 * ChartColorsTabs enum minus the view model's excluded tabs. Selection is kept in step both ways.
 * Setting SelectedColorParametersTabViewModel moves the pager, and a page change stores the new
 * tab and raises SelectedColorParametersTabViewModelChanged.
 */
using System;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager2.Widget;
using Core.Binding.Extensions;
using Core.Tools.Extensions;
using ILogger = Core.Tools.Application.Instrumentation.Log.ILogger;
using LoggerFactory = Core.Tools.Application.Instrumentation.Log.LoggerFactory;
using Mobile.Domain.MemoryProfiling;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;
using Mobile.ViewModels.Instrumentation.Collections;
using AndroidView = Android.Views.View;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Options.ColorSettings;

public class ChartColorsBottomSheetRecyclerViewAdapter : RecyclerView.Adapter
{
    /// <summary>
    /// Used in place of the view model's ExcludedTabsCount until a view model is set.
    /// </summary>
    private const int DefaultExcludedTabsCount = 4;
    private readonly int _tabsCount = Enum.GetValues(typeof(ChartColorsTabs)).Length;
    private IChartColorSettingsTabViewModel? _selectedColorParametersTabViewModel;
    private ViewPager2? _viewPager2;
    private IChartColorsBottomSheetViewModel? _viewModel;

    #region Properties

    /// <summary>
    /// For example, if the enum had six values and ExcludedTabsCount were 2, there would be 4
    /// pages.
    /// </summary>
    public override int ItemCount => _tabsCount - (_viewModel?.ExcludedTabsCount ?? DefaultExcludedTabsCount);

    public IUIThreadCollection<ITabViewModel>? TabItems { get; set; }

    public IChartColorsBottomSheetViewModel? ViewModel
    {
        get => _viewModel;
        set
        {
            _viewModel = value;
            // The page count depends on the view model, so the pager is told to reload all pages.
            NotifyDataSetChanged();
        }
    }

    public IChartColorSettingsTabViewModel? SelectedColorParametersTabViewModel
    {
        get => _selectedColorParametersTabViewModel;
        set
        {
            _selectedColorParametersTabViewModel = value;
            // The field is stored even when the tab is not found. The pager moves, with a smooth
            // scroll, only when GetPosition returns a valid position.
            var itemPosition = TabItems.GetPosition(value);
            if (itemPosition != -1)
                _viewPager2?.SetCurrentItem(itemPosition, true);
        }
    }

    public ViewPager2? ViewPager2
    {
        get => _viewPager2;
        set
        {
            _viewPager2 = value;

            if (_viewPager2 == null)
                return;
            
            // Swiping is turned off, so pages change only through SetCurrentItem, for example from
            // tab taps.
            _viewPager2.UserInputEnabled = false;
            // The callback writes the field directly rather than going through the setter, so that
            // a page change does not call SetCurrentItem again. It then raises the change event.
            var callback = new OnPageSelectedCallback(position =>
            {
                _selectedColorParametersTabViewModel = TabItems?.ElementAtOrDefault(position)?.CastTo<IChartColorSettingsTabViewModel>();
                SelectedColorParametersTabViewModelChanged?.Invoke(this, EventArgs.Empty);
            });
            _viewPager2.RegisterOnPageChangeCallback(callback);
        }
    }

    #endregion
    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        // Positions with no matching tab view model leave the holder's earlier binding in place.
        if (TabItems?.ElementAtOrDefault(position)?.CastTo<IChartColorSettingsTabViewModel>() is not { } colorParametersTabViewModel)
            return;

        holder.CastTo<ChartColorsButtonsComponentViewHolder>().Bind(colorParametersTabViewModel);
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        // Throws ArgumentNullException if the parent has no Context. Otherwise each page gets a
        // new buttons component.
        return parent.Context is not { } context
            ? throw new ArgumentNullException(nameof(parent.Context))
            : new ChartColorsButtonsComponentViewHolder(new ChartColorsButtonsComponent(context));
    }

    public event EventHandler? SelectedColorParametersTabViewModelChanged;

    private sealed class OnPageSelectedCallback : ViewPager2.OnPageChangeCallback
    {
        private readonly Action<int>? _action;

        public OnPageSelectedCallback()
        {
            MemoryMonitorService.Add(this);
        }

        public OnPageSelectedCallback(Action<int>? action)
        {
            _action = action;
        }

        ~OnPageSelectedCallback()
        {
            MemoryMonitorService.Remove();
        }

        /// <summary>
        /// Forwards each selected page position to the action given at construction.
        /// </summary>
        public override void OnPageSelected(int position)
        {
            base.OnPageSelected(position);
            _action?.Invoke(position);
        }
    }
}
