/*
 * Drives the chart colours bottom sheet. It picks four tabs from the chart's current plot type and
 * builds one tab view model per tab through the injected factory. The tabs are exposed both as a
 * typed list and as a UI-thread collection for the view. The reset command writes the active
 * theme's default palette back into the current theme's colour provider. Tabs and the command are
 * owned here and released on disposal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Chart;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Colors.Schemes;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

/// <summary>
/// The chart colours sheet: General, the tab of the chart's current plot type, Price lines and
/// Trades; the other plot types' tabs are left out. A new one for each opening, as closing the sheet disposes it.
/// </summary>
[Export(InstanceKind.PerDependency)]
public sealed class ChartColorsBottomSheetViewModel : BottomSheetViewModelBase, IChartColorsBottomSheetViewModel
{
    private readonly IChartColorProviderForCurrentThemeProvider _chartColorProviderForCurrentThemeProvider;
    private readonly IThemeProvider _themeProvider;
    private readonly ILightThemeDefaultChartColorProvider _lightThemeDefaultChartColorProvider;
    private readonly IDarkThemeDefaultChartColorProvider _darkThemeDefaultChartColorProvider;
    /// <summary>
    /// Kept as a typed list alongside Tabs so GetTabTitle, ExcludedTabsCount and Dispose can reach
    /// the tab view models directly.
    /// </summary>
    private readonly List<IChartColorSettingsTabViewModel> _tabs;
    private IChartColorSettingsTabViewModel _selectedTab;

    public ChartColorsBottomSheetViewModel(
        INavigationService navigationService,
        INavigationCommandFactory navigationCommandFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        IChartColorsTabViewModelFactory chartColorsTabViewModelFactory,
        IChartRepository chartRepository,
        IChartColorProviderForCurrentThemeProvider chartColorProviderForCurrentThemeProvider,
        IThemeProvider themeProvider,
        ILightThemeDefaultChartColorProvider lightThemeDefaultChartColorProvider,
        IDarkThemeDefaultChartColorProvider darkThemeDefaultChartColorProvider)
        : base(navigationService, navigationCommandFactory)
    {
        _chartColorProviderForCurrentThemeProvider = chartColorProviderForCurrentThemeProvider;
        _themeProvider = themeProvider;
        _lightThemeDefaultChartColorProvider = lightThemeDefaultChartColorProvider;
        _darkThemeDefaultChartColorProvider = darkThemeDefaultChartColorProvider;

        // The plot type is read once here, so the second tab stays as chosen even if the chart's
        // plot type changes while the sheet is open.
        ChartColorsTabs[] shownTabs =
        [
            ChartColorsTabs.General,
            ToTab(chartRepository.LocalChartContext.ChartPlotType),
            ChartColorsTabs.PriceLines,
            ChartColorsTabs.Trades,
        ];
        _tabs = shownTabs.Select(chartColorsTabViewModelFactory.Create).ToList();
        Tabs = _tabs.Cast<ITabViewModel>().AsUIThreadCollection();
        // The backing field is set directly, so no property change is raised during construction;
        // General, at index 0, starts selected.
        _selectedTab = _tabs[0];
        // Only the command joins CompositeDisposable; the tabs are disposed one by one in Dispose.
        ResetColorsCommand = mobileRelayCommandFactory.Create(ResetColors).AddTo(CompositeDisposable);
    }

    public IUIThreadCollection<ITabViewModel> Tabs { get; }

    public IChartColorSettingsTabViewModel SelectedTab
    {
        get => _selectedTab;
        set => SetProperty(ref _selectedTab, value);
    }

    public IMobileCommand ResetColorsCommand { get; }

    /// <summary>
    /// Counts the tab values not shown; with only the eight values named in this file it would be 8
    /// − 4 = 4.
    /// </summary>
    public int ExcludedTabsCount => Enum.GetValues<ChartColorsTabs>().Length - _tabs.Count;

    public override string Title => MobileStrings.ChartColourSettings;

    public override string AnalyticScreenId => "ChartColorsBottomSheet";

    /// <summary>
    /// ElementAtOrDefault gives null for a position outside 0 to 3, such as 4 or −1, instead of
    /// throwing.
    /// </summary>
    public string GetTabTitle(int position) => _tabs.ElementAtOrDefault(position)?.Title;

    /// <summary>
    /// CandleSticks and any plot type not named here fall to the Candlesticks tab.
    /// </summary>
    private static ChartColorsTabs ToTab(ChartPlotType plotType) => plotType switch
    {
        ChartPlotType.Bars => ChartColorsTabs.BarChart,
        ChartPlotType.Line => ChartColorsTabs.LineChart,
        ChartPlotType.Dots => ChartColorsTabs.DotsChart,
        ChartPlotType.Area => ChartColorsTabs.AreaChart,
        _ => ChartColorsTabs.Candlesticks,
    };

    /// <summary>
    /// Sets every parameter of the current theme back to that theme's default palette.
    /// </summary>
    private void ResetColors()
    {
        // Any theme other than Dark takes the light defaults.
        IChartColorProvider defaults = _themeProvider.MainThreadTheme == Theme.Dark
            ? _darkThemeDefaultChartColorProvider
            : _lightThemeDefaultChartColorProvider;
        var current = _chartColorProviderForCurrentThemeProvider.CurrentThemeColorProvider;
        // Distinct keeps a parameter from being written twice when two enum names share one value;
        // each SetColor takes its default from the palette chosen above.
        foreach (var parameter in Enum.GetValues<ChartColorParameter>().Distinct())
        {
            current.SetColor(parameter, defaults.GetColor(parameter));
        }
    }

    public override void Dispose()
    {
        foreach (var tab in _tabs)
        {
            tab.Dispose();
        }

        base.Dispose();
    }
}
