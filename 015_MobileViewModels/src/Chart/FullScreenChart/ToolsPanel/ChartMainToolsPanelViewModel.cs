/*
 * Shows the chart's symbol name and short period name and turns the panel's buttons into changes
 * of one shared value: the thread-safe chart context's selected sheet. Both names are calculated
 * fields: events from the JSON context and from its period context call Refresh, and the getters
 * read the field values. Five commands only flip the selected sheet. The period command also
 * builds a composite sheet, marks ChartFramePeriod as selected and pushes the sheet. A handler
 * then removes that sheet from the back stack once the selection moves away. Dispose unhooks the
 * two refresh handlers and disposes every command before the base.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Context;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.BackStack;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel;

/// <summary>
/// The full-screen chart's tools panel for SelectedToolsPanel.Main: the chart's symbol and period, and the buttons
/// that open the chart's sheets (symbol selector, plot type, indicators, drawings, options; a second tap closes the
/// open one) and the period and date range sheet.
/// </summary>
[Export(InstanceKind.NewInstance, typeof(IChartMainToolsPanelViewModel))]
public sealed class ChartMainToolsPanelViewModel : ViewModel, IChartMainToolsPanelViewModel
{
    /// <summary>
    /// Kept for ToggleSheet and the period command, which both read and write its
    /// SelectedSheetContext.
    /// </summary>
    private readonly IThreadSafeChartContext _threadSafeChartContext;
    private readonly IChartJsonContext _chartJsonContext;
    private readonly ICalculatedField<string> _symbolName;
    private readonly ICalculatedField<string> _chartFramePeriodName;

    public ChartMainToolsPanelViewModel(IThreadSafeChartContext threadSafeChartContext, IChartFramePeriodContext chartFramePeriodContext,
        IChartJsonContext chartJsonContext, ISymbolContext symbolContext, IMobileRelayCommandFactory mobileRelayCommandFactory,
        INavigationService navigationService, IChartFramePeriodSheetViewModelFactory chartFramePeriodSheetViewModelFactory,
        IChartFrameDateRangeSheetViewModelFactory chartFrameDateRangeSheetViewModelFactory, IChartFrameSheetViewModelFactory chartFrameSheetViewModelFactory,
        IMainThreadBackStack mainThreadBackStack, IDeleteItemFromBackStackService deleteItemFromBackStackService)
    {
        _threadSafeChartContext = threadSafeChartContext;
        _chartJsonContext = chartJsonContext;
        // SymbolName reads its value through this field, so the handler hooked below must call
        // Refresh whenever the JSON context's symbol changes.
        _symbolName = CalculatedFields.CreateCalculatedField(this, nameof(SymbolName), () => chartJsonContext.SymbolName);
        // The value comes from the chartFramePeriodContext argument. The refresh comes from the
        // JSON context's own ChartFramePeriodContext, so the displayed name follows updates that
        // context reports on the main thread.
        _chartFramePeriodName = CalculatedFields.CreateCalculatedField(this, nameof(ChartFramePeriodName),
            () => chartFramePeriodContext.ChartFramePeriod.ToShortName());
        // Hooking Refresh directly as a handler needs the same delegate target at unsubscribe
        // time, which Dispose supplies.
        _chartJsonContext.SymbolNameChanged += _symbolName.Refresh;
        _chartJsonContext.ChartFramePeriodContext.UpdatedInMainThread += _chartFramePeriodName.Refresh;

        // Each of these five commands only toggles the selected sheet; whatever presents that
        // sheet reacts to the shared value.
        ShowSymbolSelectorCommand = mobileRelayCommandFactory.Create(() => ToggleSheet(ChartSheetKind.SymbolSelector));
        ShowPlotTypeCommand = mobileRelayCommandFactory.Create(() => ToggleSheet(ChartSheetKind.ChartPlotType));
        ShowIndicatorsCommand = mobileRelayCommandFactory.Create(() => ToggleSheet(ChartSheetKind.Indicators));
        ShowDrawingsCommand = mobileRelayCommandFactory.Create(() => ToggleSheet(ChartSheetKind.Drawings));
        ShowOptionsCommand = mobileRelayCommandFactory.Create(() => ToggleSheet(ChartSheetKind.Options));
        // The period and date range lists are a bottom sheet of their own, made anew each time it opens. It is the
        // selected ChartFramePeriod sheet: once another sheet or none is selected (a period, a date range or "All periods"
        // picked), it alone leaves the back stack, so a page pushed over it stays.
        ShowChartFramesCommand = mobileRelayCommandFactory.Create(() =>
        {
            // Captured once per tap, so CloseSheet reads and unsubscribes from the same context it
            // was added to.
            var selectedSheetContext = _threadSafeChartContext.SelectedSheetContext;
            // Both inner sheets and the composite are new on every tap, so each open pushes a
            // distinct view model that the back stack lookup can find by reference.
            var sheet = chartFrameSheetViewModelFactory.Create(
                chartFramePeriodSheetViewModelFactory.Create(threadSafeChartContext, chartFramePeriodContext, chartJsonContext),
                chartFrameDateRangeSheetViewModelFactory.Create(threadSafeChartContext, chartJsonContext, symbolContext));
            // A named local function lets the handler remove itself by identity. Each tap adds its
            // own handler bound to its own sheet.
            void CloseSheet()
            {
                // Keeps the handler while ChartFramePeriod is still selected, including any change
                // event raised by the SetValue call below. Example: picking a period sets the
                // sheet to null, the check fails, and the handler unsubscribes and deletes.
                if (selectedSheetContext.MainThreadValue == ChartSheetKind.ChartFramePeriod)
                    return;
                // Unsubscribes before deleting, so the handler runs its cleanup at most once even
                // if later selection changes occur.
                selectedSheetContext.ChangedInMainThread -= CloseSheet;
                // Finds the entry by view model reference. If the sheet already left the stack,
                // nothing is found and nothing is deleted.
                if (mainThreadBackStack.MainThreadBackStack.FirstOrDefault(item => item.ViewModel == sheet) is { } sheetItem)
                    deleteItemFromBackStackService.TryDisposeAndDelete(sheetItem);
            }
            // Subscribing before SetValue is harmless because the guard above ignores the
            // ChartFramePeriod value that SetValue writes.
            selectedSheetContext.ChangedInMainThread += CloseSheet;
            selectedSheetContext.SetValue(ChartSheetKind.ChartFramePeriod);
            // The sheet is pushed after the selection is set, so the selected-sheet value already
            // reads ChartFramePeriod when the sheet appears.
            navigationService.Push(sheet);
        });
    }

    public string SymbolName => _symbolName.Value;

    public string ChartFramePeriodName => _chartFramePeriodName.Value;

    public IMobileCommand ShowSymbolSelectorCommand { get; }

    public IMobileCommand ShowChartFramesCommand { get; }

    public IMobileCommand ShowPlotTypeCommand { get; }

    public IMobileCommand ShowIndicatorsCommand { get; }

    public IMobileCommand ShowDrawingsCommand { get; }

    public IMobileCommand ShowOptionsCommand { get; }

    private void ToggleSheet(ChartSheetKind sheetKind)
    {
        var selectedSheetContext = _threadSafeChartContext.SelectedSheetContext;
        // Example: with Indicators open, tapping Indicators writes null and closes it; tapping
        // Drawings instead writes Drawings, which replaces Indicators.
        selectedSheetContext.SetValue(selectedSheetContext.MainThreadValue == sheetKind ? null : sheetKind);
    }

    /// <summary>
    /// Removes the two refresh handlers so the contexts no longer reference this panel, then
    /// disposes the commands before the base.
    /// </summary>
    public override void Dispose()
    {
        _chartJsonContext.SymbolNameChanged -= _symbolName.Refresh;
        _chartJsonContext.ChartFramePeriodContext.UpdatedInMainThread -= _chartFramePeriodName.Refresh;
        ShowSymbolSelectorCommand.Dispose();
        ShowChartFramesCommand.Dispose();
        ShowPlotTypeCommand.Dispose();
        ShowIndicatorsCommand.Dispose();
        ShowDrawingsCommand.Dispose();
        ShowOptionsCommand.Dispose();
        base.Dispose();
    }
}
