/*
 * Holds the mutable state of the full-screen chart in IThreadSafeContext wrappers, so that the
 * chart, its sheets and its tools panels read and write one shared instance.
 * IThreadSafeChartContextFactory seeds it with the initial sheet, tools panel, position or order,
 * plot type, option, options JSON and main panel JSON. The factories for the sheets, the tools
 * panel and the frame-period pieces all take this context as a parameter, which is how their state
 * stays linked.
 */
using Mobile.Domain.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Instrumentation;

namespace Mobile.ViewModels.Chart.FullScreenChart;

public interface IThreadSafeChartContext
{
    /// <summary>
    /// When the <see cref="ChartSheetKind"/> is null, the sheet is closed.
    /// </summary>
    public IThreadSafeContext<ChartSheetKind?> SelectedSheetContext { get; }
    /// <summary>
    /// In SelectedToolsPanel, None has the same value as Main, so storing None reads back as Main.
    /// </summary>
    public IThreadSafeContext<SelectedToolsPanel> SelectedToolsPanelContext { get; }
    public IThreadSafeContext<string> SelectedDrawingIdContext { get; }
    public IThreadSafeContext<ChartPlotType> ChartPlotTypeContext { get; }
    public IThreadSafeContext<bool> AllowDeselectionContext { get; }
    /// <summary>
    /// This is a nullable context for a domain object with an id. The factory's positionOrOrder
    /// parameter has the same IDomainObjectWithId type.
    /// </summary>
    public IThreadSafeNullableContext<IDomainObjectWithId> SelectedPriceScrollableItemContext { get; }
    public IThreadSafeContext<CrosshairState> CrosshairContext { get; }
    public IThreadSafeContext<ChartOption> ChartOptionContext { get; }
    /// <summary>
    /// Each of these boolean contexts shares its name with an option row on options page 1 or page
    /// 2, such as Ask, Bid or Grid.
    /// </summary>
    public IThreadSafeContext<bool> ChartAskOptionContext { get; }
    public IThreadSafeContext<bool> ChartBidOptionContext { get; }
    public IThreadSafeContext<bool> ChartOrdersOptionContext { get; }
    public IThreadSafeContext<bool> ChartPositionsOptionContext { get; }
    public IThreadSafeContext<bool> ChartPriceAlertsOptionContext { get; }
    public IThreadSafeContext<bool> ChartTargetsOptionContext { get; }
    public IThreadSafeContext<bool> ChartTickVolumeOptionContext { get; }
    public IThreadSafeContext<bool> ChartPeriodSeparatorsOptionContext { get; }
    public IThreadSafeContext<bool> ChartGridOptionContext { get; }
    public IThreadSafeContext<bool> ChartIndicatorTitlesOptionContext { get; }
    public IThreadSafeContext<bool> ChartPinMainChartOptionContext { get; }
    /// <summary>
    /// A double value for the main chart panel, in price per pixel as its name states.
    /// </summary>
    public IThreadSafeContext<double> MainPanelPixelPriceContext { get; }
}
