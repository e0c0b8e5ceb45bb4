/*
 * Contract shared by the main panel and the indicator panels: the view models a panel shows, its
 * height share of the chart, its scale mode and precision, and its indicator instances, which can
 * be added and removed by settings. Panels also expose RedrawRequired for the view to subscribe
 * to.
 */
using Core.Binding.Core;
using Core.Tools.Extensions;
using Mobile.AlgoModel;
using Mobile.Domain.DataSeries;
using System;
using System.Linq;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Performance;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.Crosshair;
using Mobile.ViewModels.Chart.Crosshair.Tool;
using Mobile.ViewModels.Chart.Crosshair.Tool.Formatter;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Options;
using Mobile.ViewModels.Chart.Panels.Indicators;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;
using Mobile.ViewModels.Chart.Panels.Title;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Panels;

/// <summary>
/// Both listener interfaces are inherited, so any panel can be registered wherever price or
/// date-time transformation changes are reported.
/// </summary>
public interface IPanelViewModel : IViewModel, INotifyPropertyChanged, IDisposable, IPriceTransformationChangedListener, Controllers.IDateTimeTransformationChangedListener
{
    IIsPeriodSeparatorsVisibleViewModel IsPeriodSeparatorsVisibleViewModel { get; }
    IChartLoadingStatusViewModel LoadingStatusViewModel { get; }
    void OnDateTimeTransformationChanged();
    /// <summary>
    /// Heights are decimal percentages; the stored value and the resizing value are read and set
    /// separately.
    /// </summary>
    decimal HeightPercentageFromStorage { get; }
    decimal HeightPercentageDuringResizing { get; }
    bool IsPanelResizingInProgress { get; set; }
    IChartColorsForUIThreadViewModel ColorsViewModel { get; }
    IPanelTitleCollectionViewModel TitleCollectionViewModel { get; }
    IIndicatorLineCollectionViewModel IndicatorLineCollectionViewModel { get; }
    IPlotTypeViewModel PlotTypeViewModel { get; }
    IViewPortController ViewPortController { get; }
    /// <summary>
    /// The event type is nullable, so code raising it must allow for having no subscribers.
    /// </summary>
    event Action? RedrawRequired;
    IChartContextViewModel ChartContextViewModel { get; }
    ICrosshairToolPanelViewModel CrosshairToolPanelViewModel { get; }
    ScaleMode ScaleMode { get; set; }
    IChartOptionsViewModel ChartOptionsViewModel { get; }
    int ScalePrecision { get; }
    Domain.Repositories.Collections.IRepositoryItems<IUIThreadIndicatorInstance> IndicatorInstances { get; }
    IPanelContext PanelContext { get; }
    void RemoveIndicator(UIThreadIndicatorSettings indicatorSettings);
    IVerticalSizeProvider VerticalSizeProvider { get; }
    void ScaleToFit();
    IChartContext ChartContext { get; }
    void AddIndicator(UIThreadIndicatorSettings indicatorSettings);
    IYTransformation GetYTransformationForScaleToFit();
    void OnYTransformationChanged();
    double[] GetHorizontalLines();
    void SetHeightPercentageFromStorage(decimal heightPercentage);
    /// <summary>
    /// Returns whether the percentage was taken; the stored-height setter above gives no such
    /// result.
    /// </summary>
    bool TrySetHeightPercentageDuringResizing(decimal heightPercentage);
}
