/*
 * Drives the tools panel of a selected risk/reward drawing. Three calculated flags mirror which of
 * its settings sheets is the shared selected sheet, and the matching buttons toggle that value.
 * Placing an order needs a ready trade command factory, a current symbol and a selected drawing.
 * Readiness and symbol events raise CanExecuteChanged, and drawing selection does the same through
 * RefreshCalculatedFields. PlaceOrder rechecks each condition, picks an order size, builds the
 * order command and hands it to the trading command service. RemoveDrawing closes the drawing's
 * sheet, removes the drawing and returns to the main panel.
 */
using System.Reactive;
using Core.Binding.Core;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Commands.Navigation;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings.RiskReward;

/// <summary>
/// Tools panel of the selected risk/reward drawing: toggles its order, calculation and drawing
/// settings sheets, places the order the drawing describes and removes the drawing.
/// </summary>
public sealed class ChartDrawingRiskRewardToolsPanelViewModel : ChartDrawingToolsPanelViewModel<IMainThreadRiskRewardDrawing>,
    IChartDrawingRiskRewardToolsPanelViewModel
{
    /// <summary>
    /// The current symbol is both a PlaceOrder precondition and an argument of the order command.
    /// </summary>
    private readonly ISymbolContext _symbolContext;
    private readonly ITradeCommandFactory _tradeCommandFactory;
    private readonly ITradingCommandService _tradingCommandService;
    private readonly ISymbolDefaultSizeService _symbolDefaultSizeService;
    /// <summary>
    /// Supplies the order size of drawings whose size is set; a null size from it cancels the
    /// order.
    /// </summary>
    private readonly IChartDrawingToolsPanelRiskRewardValidationService _validationService;
    /// <summary>
    /// Each flag is true only while its sheet kind is the selected sheet; OnSelectedSheetChanged
    /// refreshes all three.
    /// </summary>
    private readonly ICalculatedField<bool> _isOrderSettingsSelectedField;
    private readonly ICalculatedField<bool> _isCalculationSettingsSelectedField;
    private readonly ICalculatedField<bool> _isDrawingSettingsSelectedField;

    public ChartDrawingRiskRewardToolsPanelViewModel(IThreadSafeChartContext threadSafeChartContext,
        IMainThreadDrawingRepository mainThreadDrawingRepository, ISymbolContext symbolContext,
        INavigationCommandFactory navigationCommandFactory, ITradeCommandFactory tradeCommandFactory,
        ITradingCommandService tradingCommandService, ISymbolDefaultSizeService symbolDefaultSizeService,
        IChartDrawingToolsPanelRiskRewardValidationService validationService)
        : base(threadSafeChartContext, mainThreadDrawingRepository)
    {
        _symbolContext = symbolContext;
        _tradeCommandFactory = tradeCommandFactory;
        _tradingCommandService = tradingCommandService;
        _symbolDefaultSizeService = symbolDefaultSizeService;
        _validationService = validationService;

        _isOrderSettingsSelectedField = CalculatedFields.CreateCalculatedField(this, nameof(IsOrderSettingsSelected),
            () => IsSheetOpen(ChartSheetKind.RiskRewardOrderSettings));
        _isCalculationSettingsSelectedField = CalculatedFields.CreateCalculatedField(this,
            nameof(IsCalculationSettingsSelected), () => IsSheetOpen(ChartSheetKind.RiskRewardCalculationSettings));
        _isDrawingSettingsSelectedField = CalculatedFields.CreateCalculatedField(this, nameof(IsDrawingSettingsSelected),
            () => IsSheetOpen(ChartSheetKind.RiskRewardDrawingSettings));

        OrderSettingsCommand = navigationCommandFactory.Create(() => ToggleSheet(ChartSheetKind.RiskRewardOrderSettings));
        CalculationSettingsCommand =
            navigationCommandFactory.Create(() => ToggleSheet(ChartSheetKind.RiskRewardCalculationSettings));
        DrawingSettingsCommand = navigationCommandFactory.Create(() => ToggleSheet(ChartSheetKind.RiskRewardDrawingSettings));
        // CanPlaceOrder only enables the button; PlaceOrder repeats the same checks when it runs.
        PlaceOrderCommand = navigationCommandFactory.Create(PlaceOrder, CanPlaceOrder);
        RemoveCommand = navigationCommandFactory.Create(RemoveDrawing, () => SelectedDrawing != null);

        // Readiness and symbol changes affect CanPlaceOrder but are not covered by the
        // drawing-selection refresh, so these events raise CanExecuteChanged themselves. Dispose
        // unhooks them.
        _tradeCommandFactory.IsReadyChanged += OnCanPlaceOrderChanged;
        _symbolContext.ValueChanged += OnCanPlaceOrderChanged;

        // Subscribes and then syncs once after all commands exist, because both handlers touch the
        // commands.
        Subscribe();
        OnSelectedDrawingIdContextChanged(Unit.Default);
        OnSelectedSheetChanged(Unit.Default);
    }

    public bool IsOrderSettingsSelected => _isOrderSettingsSelectedField.Value;

    public bool IsCalculationSettingsSelected => _isCalculationSettingsSelectedField.Value;

    public bool IsDrawingSettingsSelected => _isDrawingSettingsSelectedField.Value;

    public IMobileCommand OrderSettingsCommand { get; }

    public IMobileCommand CalculationSettingsCommand { get; }

    public IMobileCommand DrawingSettingsCommand { get; }

    public IMobileCommand PlaceOrderCommand { get; }

    public IMobileCommand RemoveCommand { get; }

    private bool IsSheetOpen(ChartSheetKind sheetKind) =>
        ThreadSafeChartContext.SelectedSheetContext.MainThreadValue == sheetKind;

    /// <summary>
    /// Tapping the button of the open sheet closes it.
    /// </summary>
    private void ToggleSheet(ChartSheetKind sheetKind) =>
        ThreadSafeChartContext.SelectedSheetContext.SetValue(IsSheetOpen(sheetKind) ? null : sheetKind);

    /// <summary>
    /// All three conditions must hold. Example: if the trade factory is not ready, the button stays
    /// disabled even with a drawing and symbol.
    /// </summary>
    private bool CanPlaceOrder() =>
        _tradeCommandFactory.IsReady && _symbolContext.Value != null && SelectedDrawing != null;

    private void PlaceOrder()
    {
        var drawing = GetSelectedDrawing();
        var symbol = _symbolContext.Value;
        // Conditions can change between the can-execute check and execution, so a failed recheck
        // silently does nothing.
        if (drawing == null || symbol == null || !_tradeCommandFactory.IsReady)
            return;

        // A null size stops the order without building a command.
        var size = GetOrderSize(drawing, symbol);
        if (size == null)
            return;

        var command = _tradeCommandFactory.CreateOrderFromRiskRewardCommand(drawing, size, symbol);
        // Execution and any notification belong to the trading command service; this method does
        // not check the outcome.
        _tradingCommandService.ExecuteCommandWithNotification(command);
    }

    /// <summary>
    /// A drawing whose size was never set orders the symbol's default order size.
    /// </summary>
    private Size? GetOrderSize(IMainThreadRiskRewardDrawing drawing, ISymbol symbol)
    {
        // Both conditions are needed. Size zero with a middle-left price gives the default size;
        // size zero without that price goes to the validation service like any other size.
        if (drawing.Size == decimal.Zero && drawing.MiddleLeftPoint?.Price != null)
            return _symbolDefaultSizeService.GetDefaultSize(symbol, DefaultOrderSizeGroup.Order);

        // May return null, which PlaceOrder treats as no valid size.
        return _validationService.GetValidOrderSize(drawing, symbol);
    }

    /// <summary>
    /// A sheet of the removed drawing closes; nothing is selected any more, so the main tools panel shows again.
    /// </summary>
    private void RemoveDrawing()
    {
        var drawing = GetSelectedDrawing();
        if (drawing == null)
            return;

        // Uses the calculated flags, so this relies on OnSelectedSheetChanged having refreshed
        // them after the last sheet change.
        if (IsOrderSettingsSelected || IsCalculationSettingsSelected || IsDrawingSettingsSelected)
            ThreadSafeChartContext.SelectedSheetContext.SetValue(null);

        // Removed after the sheet is cleared, so no open sheet still shows this drawing.
        MainThreadDrawingRepository.Remove(drawing);
        ThreadSafeChartContext.SelectedDrawingIdContext.SetValue(null);
        ThreadSafeChartContext.SelectedToolsPanelContext.SetValue(SelectedToolsPanel.Main);
    }

    /// <summary>
    /// Only re-queries can-execute; the three conditions are read again in CanPlaceOrder.
    /// </summary>
    private void OnCanPlaceOrderChanged() => PlaceOrderCommand.RaiseCanExecuteChanged();

    /// <summary>
    /// The drawing selection feeds both the PlaceOrder and Remove checks, so both commands
    /// re-query.
    /// </summary>
    protected override void RefreshCalculatedFields()
    {
        OnCanPlaceOrderChanged();
        RemoveCommand.RaiseCanExecuteChanged();
    }

    protected override void OnSelectedSheetChanged(Unit _)
    {
        _isOrderSettingsSelectedField.Refresh();
        _isCalculationSettingsSelectedField.Refresh();
        _isDrawingSettingsSelectedField.Refresh();
    }

    /// <summary>
    /// Unhooks the two external events first so no late event calls RaiseCanExecuteChanged on a
    /// disposed command.
    /// </summary>
    public override void Dispose()
    {
        _tradeCommandFactory.IsReadyChanged -= OnCanPlaceOrderChanged;
        _symbolContext.ValueChanged -= OnCanPlaceOrderChanged;
        OrderSettingsCommand.Dispose();
        CalculationSettingsCommand.Dispose();
        DrawingSettingsCommand.Dispose();
        PlaceOrderCommand.Dispose();
        RemoveCommand.Dispose();
        _isOrderSettingsSelectedField.Dispose();
        _isCalculationSettingsSelectedField.Dispose();
        _isDrawingSettingsSelectedField.Dispose();
        base.Dispose();
    }
}
