/*
 * Exposes the chart's symbol name and a command that sets the chart's selected sheet to the symbol
 * selector. Whatever observes SelectedSheetContext then opens that sheet.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.FullScreenChart;

/// <summary>
/// Shows the chart's symbol name on the main panel; its command opens the symbol selector sheet of the chart.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IChartSymbolSelectorViewModel))]
public sealed class ChartSymbolSelectorViewModel : ViewModel, IChartSymbolSelectorViewModel
{
    private readonly IChartContext _chartContext;

    public ChartSymbolSelectorViewModel(IChartContext chartContext, IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _chartContext = chartContext;
        OpenSymbolSelectorCommand = mobileRelayCommandFactory.Create(OpenSymbolSelector);
    }

    /// <summary>
    /// The name is read live on every get, and this class raises no PropertyChanged for it. A bound
    /// view therefore sees a new name only when it reads the property again.
    /// </summary>
    public string SymbolName => _chartContext.SymbolName;

    public IMobileCommand OpenSymbolSelectorCommand { get; }

    private void OpenSymbolSelector()
    {
        // The command only writes the shared sheet value; this class opens nothing itself.
        _chartContext.ThreadSafeChartContext.SelectedSheetContext.SetValue(ChartSheetKind.SymbolSelector);
    }

    public override void Dispose()
    {
        OpenSymbolSelectorCommand.Dispose();
        base.Dispose();
    }
}
