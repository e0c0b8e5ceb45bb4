/*
 * Owns every tools panel of a full-screen chart and tracks which panel is selected. The
 * constructor builds each panel once. The main panel and both drawing panels get the shared chart,
 * frame-period, JSON and symbol contexts; the remaining panels get only the chart context or
 * nothing. The selected value lives in the chart context's SelectedToolsPanelContext. It is
 * mirrored into a calculated field that raises change notification when refreshed, and the
 * context's main-thread change event triggers that refresh. Initialize picks the starting panel by
 * writing to the context. Dispose unhooks the event before it disposes the field and the panels.
 */
using System;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel;
using Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings;
using Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings.Coordinates;
using Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings.RiskReward;

namespace Mobile.ViewModels.Chart.FullScreenChart;

/// <summary>
/// The tools panels of a full-screen chart, one per SelectedToolsPanel value, all over the same chart contexts; the
/// panel showing follows the shared SelectedToolsPanelContext (made through IChartToolsPanelViewModelFactory, whose
/// indicator service no panel needs).
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IChartToolsPanelViewModel))]
public sealed class ChartToolsPanelViewModel : ViewModel, IChartToolsPanelViewModel
{
    private readonly IThreadSafeChartContext _threadSafeChartContext;
    private readonly ICalculatedField<SelectedToolsPanel> _selectedToolsPanelField;

    public ChartToolsPanelViewModel(
        IThreadSafeChartContext threadSafeChartContext,
        IMainThreadDrawingRepository mainThreadDrawingRepository,
        IChartFramePeriodContext chartFramePeriodContext,
        IChartJsonContext chartJsonContext,
        ISymbolContext symbolContext,
        Func<IChartCrosshairToolsPanelViewModel> crosshairToolsPanelViewModelFactory,
        Func<IThreadSafeChartContext, IChartFramePeriodContext, IChartJsonContext, ISymbolContext, IChartMainToolsPanelViewModel> mainToolsPanelViewModelFactory,
        Func<IChartPositionToolsPanelViewModel> positionToolsPanelViewModelFactory,
        Func<IChartOrderToolsPanelViewModel> orderToolsPanelViewModelFactory,
        IChartDrawingToolsPanelViewModelFactory drawingToolsPanelViewModelFactory,
        Func<IThreadSafeChartContext, IChartPriceAlertsToolsPanelViewModel> priceAlertsToolsPanelViewModelFactory)
    {
        _threadSafeChartContext = threadSafeChartContext;
        // This view model creates every panel and owns it, and disposes all seven in Dispose.
        ChartCrosshairToolsPanelViewModel = crosshairToolsPanelViewModelFactory();
        ChartMainToolsPanelViewModel = mainToolsPanelViewModelFactory(threadSafeChartContext, chartFramePeriodContext, chartJsonContext, symbolContext);
        ChartPositionToolsPanelViewModel = positionToolsPanelViewModelFactory();
        ChartOrderToolsPanelViewModel = orderToolsPanelViewModelFactory();
        // One generic factory makes both drawing panels. The type argument picks the coordinates
        // or the risk/reward panel, and each gets the same five contexts.
        ChartDrawingCoordinatesToolsPanelViewModel = drawingToolsPanelViewModelFactory.Create<IChartDrawingCoordinatesToolsPanelViewModel>(
            threadSafeChartContext, mainThreadDrawingRepository, chartFramePeriodContext, chartJsonContext, symbolContext);
        ChartDrawingRiskRewardToolsPanelViewModel = drawingToolsPanelViewModelFactory.Create<IChartDrawingRiskRewardToolsPanelViewModel>(
            threadSafeChartContext, mainThreadDrawingRepository, chartFramePeriodContext, chartJsonContext, symbolContext);
        ChartPriceAlertsToolsPanelViewModel = priceAlertsToolsPanelViewModelFactory(threadSafeChartContext);

        // The context is captured in a local, so the field's getter always reads this same context
        // instance.
        var selectedToolsPanelContext = threadSafeChartContext.SelectedToolsPanelContext;
        // The field starts at the context's current main-thread value, so SelectedToolsPanel is
        // correct before any change event fires.
        _selectedToolsPanelField = CalculatedFields.CreateCalculatedField(this, nameof(SelectedToolsPanel),
            () => selectedToolsPanelContext.MainThreadValue, selectedToolsPanelContext.MainThreadValue);
        // Only changes seen on the main thread are observed. Each one refreshes the field, which
        // then reads the value again through its getter.
        selectedToolsPanelContext.ChangedInMainThread += OnSelectedToolsPanelChanged;
    }

    public SelectedToolsPanel SelectedToolsPanel => _selectedToolsPanelField.Value;

    public IChartCrosshairToolsPanelViewModel ChartCrosshairToolsPanelViewModel { get; }

    public IChartMainToolsPanelViewModel ChartMainToolsPanelViewModel { get; }

    public IChartPositionToolsPanelViewModel ChartPositionToolsPanelViewModel { get; }

    public IChartOrderToolsPanelViewModel ChartOrderToolsPanelViewModel { get; }

    public IChartDrawingCoordinatesToolsPanelViewModel ChartDrawingCoordinatesToolsPanelViewModel { get; }

    public IChartDrawingRiskRewardToolsPanelViewModel ChartDrawingRiskRewardToolsPanelViewModel { get; }

    public IChartPriceAlertsToolsPanelViewModel ChartPriceAlertsToolsPanelViewModel { get; }

    /// <summary>
    /// A chart opened for a position starts on the position's panel; otherwise the main panel shows.
    /// </summary>
    public void Initialize(FullScreenChartViewModelParameters fullScreenChartViewModelParameters)
    {
        // Only a null check is made. Parameters with no PositionId give Main, and any PositionId
        // at all gives Position.
        _threadSafeChartContext.SelectedToolsPanelContext.SetValue(fullScreenChartViewModelParameters.PositionId != null
            ? SelectedToolsPanel.Position
            : SelectedToolsPanel.Main);
    }

    /// <summary>
    /// Refresh reads the context value again and notifies bindings if it differs.
    /// </summary>
    private void OnSelectedToolsPanelChanged() => _selectedToolsPanelField.Refresh();

    public override void Dispose()
    {
        // Unsubscribing first stops a late change event from refreshing the field after it has
        // been disposed.
        _threadSafeChartContext.SelectedToolsPanelContext.ChangedInMainThread -= OnSelectedToolsPanelChanged;
        _selectedToolsPanelField.Dispose();
        ChartCrosshairToolsPanelViewModel.Dispose();
        ChartMainToolsPanelViewModel.Dispose();
        ChartPositionToolsPanelViewModel.Dispose();
        ChartOrderToolsPanelViewModel.Dispose();
        ChartDrawingCoordinatesToolsPanelViewModel.Dispose();
        ChartDrawingRiskRewardToolsPanelViewModel.Dispose();
        ChartPriceAlertsToolsPanelViewModel.Dispose();
        base.Dispose();
    }
}
