/*
 * Builds and owns the full-screen chart's sheet view models. Each is created from its factory with
 * the same thread-safe chart context and, as each needs, the symbol, frame period, chart JSON,
 * indicator and drawing dependencies. Which sheet is open lives in the chart context's
 * selected-sheet value. SelectedSheet mirrors that value through a calculated field that is
 * refreshed on main-thread change events, and HideCommand clears it. Clearing the selected drawing
 * also closes the open sheet when its kind carries ClosesSheetAttribute. Callers construct, then
 * call Initialize, then Dispose, which unhooks both handlers and disposes the command and every
 * sheet view model.
 */
using System;
using Core.Binding.Core;
using Core.Tools.Threading.SafeFields;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.SymbolSelector;
using Mobile.ViewModels.Chart.IndicatorList.Menu;
using Mobile.ViewModels.Chart.PriceAlerts;
using Mobile.ViewModels.Chart.Targets.Bbsp.ChartSheets;
using Mobile.ViewModels.Chart.Targets.Bbsp.ChartSheets.LongShort;
using Mobile.ViewModels.Chart.Targets.Bbsp.ChartSheets.Neutral;
using Mobile.ViewModels.Chart.Targets.TradingCentral.ChartSheet;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.FullScreenChart;

public sealed class ChartSheetViewModel : ViewModelWithPropagatedValidation, IChartSheetViewModel
{
    /// <summary>
    /// Shared selected-sheet value from the chart context. Null means no sheet is open, which is
    /// the value HideCommand writes. Writes go through SetValue, and this class reads only
    /// MainThreadValue.
    /// </summary>
    private readonly IThreadSafeContext<ChartSheetKind?> _selectedSheetContext;
    /// <summary>
    /// Cached copy of the selected sheet, registered under the SelectedSheet name. It changes only
    /// when Refresh is called from the context's change handler, not on every read.
    /// </summary>
    private readonly ICalculatedField<ChartSheetKind?> _selectedSheetField;
    /// <summary>
    /// Shared selected-drawing id. A null value means no drawing is selected, and that is the case
    /// which can close a sheet.
    /// </summary>
    private readonly IThreadSafeContext<string> _selectedDrawingIdContext;

    public ChartSheetViewModel(
        INavigatableViewModel navigatableViewModelToClose,
        IMainThreadIndicatorService mainThreadIndicatorService,
        IMainThreadDrawingRepository mainThreadDrawingRepository,
        IThreadSafeChartContext threadSafeChartContext,
        IChartFramePeriodContext chartFramePeriodContext,
        IChartJsonContext chartJsonContext,
        ISymbolContext symbolContext,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        IChartSymbolTradeSheetViewModelFactory symbolTradeSheetViewModelFactory,
        ITradingCentralChartTargetSheetViewModelFactory tradingCentralTargetSheetViewModelFactory,
        IBbspTargetChartSheetViewModelFactory<IBbspNeutralTargetChartSheetContentViewModel> bbspNeutralTargetSheetViewModelFactory,
        IBbspTargetChartSheetViewModelFactory<IBbspLongShortTargetChartSheetContentViewModel> bbspLongShortTargetSheetViewModelFactory,
        IChartPlotTypeSheetViewModelFactory plotTypeSheetViewModelFactory,
        Func<IThreadSafeChartContext, IChartJsonContext, IChartOptionsSheetViewModel> optionsSheetViewModelFactory,
        IChartIndicatorSheetViewModelFactory indicatorSheetViewModelFactory,
        IChartDrawingsSheetViewModelFactory drawingsSheetViewModelFactory,
        Func<IThreadSafeChartContext, ISymbolContext, IChartEditPriceAlertSheetViewModel> editPriceAlertSheetViewModelFactory,
        IChartCreatePriceAlertSheetViewModelFactory createPriceAlertSheetViewModelFactory,
        IDrawingDetailsSheetViewModelFactory drawingDetailsSheetViewModelFactory,
        Func<IThreadSafeChartContext, IMainThreadDrawingRepository, IDrawingCoordinatesSheetViewModel> drawingCoordinatesSheetViewModelFactory,
        Func<IThreadSafeChartContext, IMainThreadDrawingRepository, IDrawingLevelsSheetViewModel> drawingLevelsSheetViewModelFactory,
        Func<IThreadSafeChartContext, IMainThreadDrawingRepository, IPriceTimeLevelsSheetViewModel> priceTimeLevelsSheetViewModelFactory,
        Func<IThreadSafeChartContext, ISymbolContext, IChartSymbolSelectorSheetViewModel> symbolSelectorSheetViewModelFactory,
        ICloseScreenServiceFactory closeScreenServiceFactory,
        IOrderSettingsSheetViewModelFactory orderSettingsSheetViewModelFactory,
        ICalculationSettingsSheetViewModelFactory calculationSettingsSheetViewModelFactory,
        IRiskRewardDrawingSettingsSheetViewModelFactory riskRewardDrawingSettingsSheetViewModelFactory,
        IValidationAdapterFactory validationAdapterFactory)
        : base(validationAdapterFactory)
    {
        // Assigned first because both the calculated field's getter and its initial value read
        // this context.
        _selectedSheetContext = threadSafeChartContext.SelectedSheetContext;

        // A single close-screen service, bound to the screen passed in, is handed to the symbol
        // trade, Trading Central and both Bbsp sheets, so any of them closes the same screen.
        ICloseScreenService closeScreenService = closeScreenServiceFactory.Create();
        closeScreenService.Initialize(navigatableViewModelToClose);

        // Seeding with the current value makes SelectedSheet correct before any change event
        // arrives; for example, a sheet already selected in the context is reported at once.
        _selectedSheetField = CalculatedFields.CreateCalculatedField(this, nameof(SelectedSheet),
            () => _selectedSheetContext.MainThreadValue, _selectedSheetContext.MainThreadValue);

        PlotTypeSheetViewModel = plotTypeSheetViewModelFactory.Create(threadSafeChartContext, chartFramePeriodContext, symbolContext);

        SymbolTradeSheetViewModel = symbolTradeSheetViewModelFactory.Create(threadSafeChartContext,
            closeScreenService, symbolContext);

        OptionsSheetViewModel = optionsSheetViewModelFactory(threadSafeChartContext, chartJsonContext);

        IndicatorSheetViewModel = indicatorSheetViewModelFactory.Create(mainThreadIndicatorService,
            threadSafeChartContext, chartFramePeriodContext, chartJsonContext, symbolContext);

        TradingCentralTargetSheetViewModel = tradingCentralTargetSheetViewModelFactory.Create(threadSafeChartContext,
            closeScreenService, symbolContext);

        DrawingsSheetViewModel = drawingsSheetViewModelFactory.Create(threadSafeChartContext,
            mainThreadDrawingRepository, chartFramePeriodContext, symbolContext);

        EditPriceAlertSheetViewModel = editPriceAlertSheetViewModelFactory(threadSafeChartContext, symbolContext);

        CreatePriceAlertSheetViewModel = createPriceAlertSheetViewModelFactory.Create(threadSafeChartContext,
            symbolContext, mainThreadDrawingRepository);

        DrawingDetailsSheetViewModel = drawingDetailsSheetViewModelFactory.Create(threadSafeChartContext,
            mainThreadDrawingRepository, chartFramePeriodContext, chartJsonContext);

        OrderSettingsSheetViewModel = orderSettingsSheetViewModelFactory.Create(threadSafeChartContext,
            mainThreadDrawingRepository, symbolContext);

        CalculationSettingsSheetViewModel = calculationSettingsSheetViewModelFactory.Create(threadSafeChartContext,
            mainThreadDrawingRepository, symbolContext);

        RiskRewardDrawingSettingsSheetViewModel = riskRewardDrawingSettingsSheetViewModelFactory.Create(
            threadSafeChartContext, mainThreadDrawingRepository, symbolContext);

        DrawingCoordinatesSheetViewModel = drawingCoordinatesSheetViewModelFactory(threadSafeChartContext,
            mainThreadDrawingRepository);

        DrawingLevelsSheetViewModel = drawingLevelsSheetViewModelFactory(threadSafeChartContext,
            mainThreadDrawingRepository);

        PriceTimeLevelsSheetViewModel = priceTimeLevelsSheetViewModelFactory(threadSafeChartContext,
            mainThreadDrawingRepository);

        // Both Bbsp sheets come from the same generic factory shape. The ChartSheetKind argument
        // tells each instance which sheet kind it represents.
        BbspNeutralTargetSheetViewModel = bbspNeutralTargetSheetViewModelFactory.Create(
            ChartSheetKind.BbspNeutralTargetActionSheet, threadSafeChartContext, symbolContext, closeScreenService);

        BbspLongShortTargetSheetViewModel = bbspLongShortTargetSheetViewModelFactory.Create(
            ChartSheetKind.BbspLongShortTargetActionSheet, threadSafeChartContext, symbolContext, closeScreenService);

        SymbolSelectorSheetViewModel = symbolSelectorSheetViewModelFactory(threadSafeChartContext, symbolContext);

        // Only writes null to the context. SelectedSheet follows later, through the
        // ChangedInMainThread handler, rather than being set here directly.
        HideCommand = mobileRelayCommandFactory.Create(() => _selectedSheetContext.SetValue(null), null, true);

        // Handlers are attached after every child exists, and Dispose detaches both in the same
        // pair.
        _selectedSheetContext.ChangedInMainThread += OnSelectedSheetContextValueChanged;
        _selectedDrawingIdContext = threadSafeChartContext.SelectedDrawingIdContext;
        _selectedDrawingIdContext.ChangedInMainThread += OnSelectedDrawingIdContextValueChanged;

        // Only these two sheets feed their validation state into this view model. The other sheets
        // do not affect its validity.
        AddChildrenForValidation(CalculationSettingsSheetViewModel);
        AddChildrenForValidation(OrderSettingsSheetViewModel);
    }

    public IMobileCommand HideCommand { get; }

    /// <summary>
    /// Must run after construction. It forwards to eight of the sheets, and only the options sheet
    /// receives a value from the parameters. The remaining sheets get no call here.
    /// </summary>
    public void Initialize(FullScreenChartViewModelParameters parameters)
    {
        OptionsSheetViewModel.Initialize(parameters.ShowPositionsAndOrdersOptions);
        IndicatorSheetViewModel.Initialize();
        DrawingDetailsSheetViewModel.Initialize();
        DrawingCoordinatesSheetViewModel.Initialize();
        DrawingLevelsSheetViewModel.Initialize();
        PriceTimeLevelsSheetViewModel.Initialize();
        OrderSettingsSheetViewModel.Initialize();
        CalculationSettingsSheetViewModel.Initialize();
    }

    public ITradingCentralChartTargetSheetViewModel TradingCentralTargetSheetViewModel { get; }

    public IBbspTargetChartSheetViewModel<IBbspNeutralTargetChartSheetContentViewModel> BbspNeutralTargetSheetViewModel { get; }

    public IBbspTargetChartSheetViewModel<IBbspLongShortTargetChartSheetContentViewModel> BbspLongShortTargetSheetViewModel { get; }

    public IChartSymbolTradeSheetViewModel SymbolTradeSheetViewModel { get; }

    public IChartPlotTypeSheetViewModel PlotTypeSheetViewModel { get; }

    public IChartOptionsSheetViewModel OptionsSheetViewModel { get; }

    public IChartIndicatorSheetViewModel IndicatorSheetViewModel { get; }

    public IChartDrawingsSheetViewModel DrawingsSheetViewModel { get; }

    public IChartEditPriceAlertSheetViewModel EditPriceAlertSheetViewModel { get; }

    public IChartCreatePriceAlertSheetViewModel CreatePriceAlertSheetViewModel { get; }

    public IDrawingDetailsSheetViewModel DrawingDetailsSheetViewModel { get; }

    public IDrawingCoordinatesSheetViewModel DrawingCoordinatesSheetViewModel { get; }

    public IDrawingLevelsSheetViewModel DrawingLevelsSheetViewModel { get; }

    public IPriceTimeLevelsSheetViewModel PriceTimeLevelsSheetViewModel { get; }

    public IChartSymbolSelectorSheetViewModel SymbolSelectorSheetViewModel { get; }

    public IOrderSettingsSheetViewModel OrderSettingsSheetViewModel { get; }

    public ICalculationSettingsSheetViewModel CalculationSettingsSheetViewModel { get; }

    public IRiskRewardDrawingSettingsSheetViewModel RiskRewardDrawingSettingsSheetViewModel { get; }

    /// <summary>
    /// Returns the cached field value, so a context change is visible here only after the change
    /// handler has refreshed it.
    /// </summary>
    public ChartSheetKind? SelectedSheet => _selectedSheetField.Value;

    private void OnSelectedSheetContextValueChanged()
    {
        // Re-reads MainThreadValue through the field's getter. The handler runs on the main
        // thread, so that value is already current.
        _selectedSheetField.Refresh();
    }

    /// <summary>
    /// When the selection goes (a tap off the drawing), an open sheet of a kind marked ClosesSheet closes.
    /// </summary>
    private void OnSelectedDrawingIdContextValueChanged()
    {
        // All three must hold: no drawing is selected, some sheet is open, and that sheet's enum
        // member is marked with ClosesSheetAttribute. For example, deselecting a drawing while a
        // marked sheet is open writes null, which then makes SelectedSheet null through the sheet
        // handler. An unmarked sheet stays open.
        if (_selectedDrawingIdContext.MainThreadValue == null && _selectedSheetContext.MainThreadValue is { } sheet
            && typeof(ChartSheetKind).GetField(sheet.ToString())!.IsDefined(typeof(ClosesSheetAttribute), false))
            _selectedSheetContext.SetValue(null);
    }

    public override void Dispose()
    {
        // Unsubscribing comes before disposing the children, so no context change reaches this
        // object while its sheets are being torn down.
        _selectedSheetContext.ChangedInMainThread -= OnSelectedSheetContextValueChanged;
        _selectedDrawingIdContext.ChangedInMainThread -= OnSelectedDrawingIdContextValueChanged;

        HideCommand.Dispose();
        TradingCentralTargetSheetViewModel.Dispose();
        SymbolTradeSheetViewModel.Dispose();
        PlotTypeSheetViewModel.Dispose();
        OptionsSheetViewModel.Dispose();
        IndicatorSheetViewModel.Dispose();
        DrawingsSheetViewModel.Dispose();
        EditPriceAlertSheetViewModel.Dispose();
        CreatePriceAlertSheetViewModel.Dispose();
        BbspNeutralTargetSheetViewModel.Dispose();
        BbspLongShortTargetSheetViewModel.Dispose();
        DrawingDetailsSheetViewModel.Dispose();
        DrawingCoordinatesSheetViewModel.Dispose();
        DrawingLevelsSheetViewModel.Dispose();
        PriceTimeLevelsSheetViewModel.Dispose();
        SymbolSelectorSheetViewModel.Dispose();
        OrderSettingsSheetViewModel.Dispose();
        CalculationSettingsSheetViewModel.Dispose();
        RiskRewardDrawingSettingsSheetViewModel.Dispose();

        // Base disposal runs last, after every child and the command are disposed.
        base.Dispose();
    }
}
