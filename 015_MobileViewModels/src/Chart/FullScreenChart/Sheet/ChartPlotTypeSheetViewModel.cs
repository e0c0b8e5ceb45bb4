/*
 * Lets the user pick one of five plot types and mirrors the chart's current plot type. Each
 * command writes its choice into the shared plot type context and clears the selected sheet. The
 * context's main-thread change event then refreshes a calculated field, which
 * SelectedChartPlotType reads. As a result, the highlighted type also follows plot type changes
 * made elsewhere.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Chart;
using Mobile.Domain.Context;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet;

/// <summary>
/// The plot type sheet of the full-screen chart: one command per plot type, each setting it on the chart and closing
/// the sheet; the selected type follows the chart's plot type context (made through IChartPlotTypeSheetViewModelFactory).
/// </summary>
[Export(InstanceKind.NewInstance, typeof(IChartPlotTypeSheetViewModel))]
public sealed class ChartPlotTypeSheetViewModel : ViewModel, IChartPlotTypeSheetViewModel
{
    private readonly IThreadSafeContext<ChartPlotType> _chartPlotTypeContext;
    private readonly ICalculatedField<ChartPlotType> _selectedChartPlotTypeField;
    private readonly IThreadSafeChartContext _threadSafeChartContext;

    public ChartPlotTypeSheetViewModel(IThreadSafeChartContext threadSafeChartContext, IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _threadSafeChartContext = threadSafeChartContext;
        _chartPlotTypeContext = threadSafeChartContext.ChartPlotTypeContext;
        // The field starts from the context's current main-thread value and recomputes from the
        // same getter each time Refresh is called.
        _selectedChartPlotTypeField = CalculatedFields.CreateCalculatedField(this, nameof(SelectedChartPlotType),
            () => _chartPlotTypeContext.MainThreadValue, _chartPlotTypeContext.MainThreadValue);
        _chartPlotTypeContext.ChangedInMainThread += OnChartPlotTypeChanged;

        SetBarsCommand = mobileRelayCommandFactory.Create(() => SetPlotType(ChartPlotType.Bars));
        SetCandleSticksCommand = mobileRelayCommandFactory.Create(() => SetPlotType(ChartPlotType.CandleSticks));
        SetLineCommand = mobileRelayCommandFactory.Create(() => SetPlotType(ChartPlotType.Line));
        SetDotsCommand = mobileRelayCommandFactory.Create(() => SetPlotType(ChartPlotType.Dots));
        SetAreaCommand = mobileRelayCommandFactory.Create(() => SetPlotType(ChartPlotType.Area));
    }

    public IMobileCommand SetBarsCommand { get; }

    public IMobileCommand SetCandleSticksCommand { get; }

    public IMobileCommand SetLineCommand { get; }

    public IMobileCommand SetDotsCommand { get; }

    public IMobileCommand SetAreaCommand { get; }

    /// <summary>
    /// Reads the calculated field rather than the context, so it changes only after
    /// OnChartPlotTypeChanged refreshes it.
    /// </summary>
    public ChartPlotType SelectedChartPlotType => _selectedChartPlotTypeField.Value;

    /// <summary>
    /// The plot type is stored before the selected sheet is set to null, so the chart already holds
    /// the new type when this sheet is cleared.
    /// </summary>
    private void SetPlotType(ChartPlotType chartPlotType)
    {
        _chartPlotTypeContext.SetValue(chartPlotType);
        _threadSafeChartContext.SelectedSheetContext.SetValue(null);
    }

    private void OnChartPlotTypeChanged() => _selectedChartPlotTypeField.Refresh();

    public override void Dispose()
    {
        // Unsubscribing before disposing the field means no later plot type change can refresh a
        // field that is already disposed.
        _chartPlotTypeContext.ChangedInMainThread -= OnChartPlotTypeChanged;
        _selectedChartPlotTypeField.Dispose();
        SetBarsCommand.Dispose();
        SetCandleSticksCommand.Dispose();
        SetLineCommand.Dispose();
        SetDotsCommand.Dispose();
        SetAreaCommand.Dispose();
        base.Dispose();
    }
}
