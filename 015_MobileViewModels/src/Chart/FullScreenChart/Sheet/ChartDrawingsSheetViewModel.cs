/*
 * Lets the user pick a drawing group tab and add a drawing of a chosen type to the chart's symbol.
 * Each add command is an async command that wraps AddDrawing. It passes either a general drawing
 * info for its type, or a risk/reward info with a side and the symbol's minimum lots. AddDrawing
 * checks the drawing limit through ShowDrawingsLimitService, adds the drawing to the main-thread
 * repository and then clears the selected sheet. All commands are created in the constructor and
 * disposed in Dispose.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.Domain.Traders;
using Core.Binding.Core;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Drawings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet;

/// <summary>
/// The full-screen chart's drawings sheet: a tab per drawing group and a button per drawing. A button adds that
/// drawing to the chart's symbol, as placed from the chart (unless the symbol's drawing limit is reached, which the
/// limit dialog says), and closes the sheet. Risk/reward drawings are offered where the symbol can be traded; they
/// start with the symbol's minimum volume.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IChartDrawingsSheetViewModel))]
public sealed class ChartDrawingsSheetViewModel : ViewModel, IChartDrawingsSheetViewModel
{
    private readonly IThreadSafeChartContext _threadSafeChartContext;
    private readonly IMainThreadDrawingRepository _drawingRepository;
    private readonly ISymbolContext _symbolContext;
    private readonly IDialogService _dialogService;
    private readonly IAsyncMobileRelayCommandFactory _asyncCommandFactory;
    /// <summary>
    /// The group starts at the enum's default value; nothing here sets an initial tab.
    /// </summary>
    private SelectedDrawingGroup _selectedDrawingGroup;

    public ChartDrawingsSheetViewModel(IThreadSafeChartContext threadSafeChartContext, IMainThreadDrawingRepository mainThreadDrawingRepository,
        IChartFramePeriodContext chartFramePeriodContext, ISymbolContext symbolContext, IMobileRelayCommandFactory mobileRelayCommandFactory,
        IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory, IDialogService dialogService)
    {
        _threadSafeChartContext = threadSafeChartContext;
        _drawingRepository = mainThreadDrawingRepository;
        _symbolContext = symbolContext;
        _dialogService = dialogService;
        _asyncCommandFactory = asyncMobileRelayCommandFactory;

        // Group commands only change the selected tab. SetProperty raises a change only when the
        // group differs.
        SelectLinesGroupCommand = mobileRelayCommandFactory.Create(() => SelectedDrawingGroup = SelectedDrawingGroup.Lines);
        SelectPriceAdvisorsGroupCommand = mobileRelayCommandFactory.Create(() => SelectedDrawingGroup = SelectedDrawingGroup.PriceAdvisors);
        SelectFiguresGroupCommand = mobileRelayCommandFactory.Create(() => SelectedDrawingGroup = SelectedDrawingGroup.Figures);
        SelectFibonacciGroupCommand = mobileRelayCommandFactory.Create(() => SelectedDrawingGroup = SelectedDrawingGroup.Fibonacci);
        SelectIconsGroupCommand = mobileRelayCommandFactory.Create(() => SelectedDrawingGroup = SelectedDrawingGroup.Icons);
        SelectRiskRewardGroupCommand = mobileRelayCommandFactory.Create(() => SelectedDrawingGroup = SelectedDrawingGroup.RiskReward);

        // Each Add call makes its own async command that captures the drawing type. A new
        // DrawingInfoGeneral is built every time the command runs.
        AddHorizontalLineCommand = Add(DrawingType.HorizontalLine);
        AddVerticalLineCommand = Add(DrawingType.VerticalLine);
        AddTrendLineCommand = Add(DrawingType.TrendLine);
        AddRayCommand = Add(DrawingType.RayLine);
        AddFibonacciRetracementCommand = Add(DrawingType.FibonacciRetracement);
        AddFibonacciExpansionCommand = Add(DrawingType.FibonacciExpansion);
        AddEquidistantPriceChannelCommand = Add(DrawingType.EquidistantChannel);
        AddRectangleCommand = Add(DrawingType.Rectangle);
        AddTextCommand = Add(DrawingType.Text);
        AddEllipseCommand = Add(DrawingType.Ellipse);
        AddArrowLineCommand = Add(DrawingType.ArrowLine);
        AddTriangleCommand = Add(DrawingType.Triangle);
        AddPitchforkAndrewsCommand = Add(DrawingType.AndrewsPitchfork);
        AddPitchforkSchiffCommand = Add(DrawingType.SchiffPitchfork);
        AddPitchforkModifiedSchiffCommand = Add(DrawingType.ModifiedSchiffPitchfork);
        AddFibonacciArcCommand = Add(DrawingType.FibonacciArc);
        AddFibonacciFanCommand = Add(DrawingType.FibonacciFan);
        AddFibonacciTimezonesCommand = Add(DrawingType.FibonacciTimezones);
        // MinimumLots is evaluated when the command runs, not when it is created, so it follows
        // the current symbol's volume constraints.
        AddRiskRewardRiskBuyCommand = _asyncCommandFactory.Create(() => AddDrawing(new DrawingInfoRiskReward(TradeSide.Buy, MinimumLots())));
        AddRiskRewardRiskSellCommand = _asyncCommandFactory.Create(() => AddDrawing(new DrawingInfoRiskReward(TradeSide.Sell, MinimumLots())));
    }

    public SelectedDrawingGroup SelectedDrawingGroup
    {
        get => _selectedDrawingGroup;
        private set => SetProperty(ref _selectedDrawingGroup, value);
    }

    public IMobileCommand SelectLinesGroupCommand { get; }
    public IMobileCommand SelectPriceAdvisorsGroupCommand { get; }
    public IMobileCommand SelectFiguresGroupCommand { get; }
    public IMobileCommand SelectFibonacciGroupCommand { get; }
    public IMobileCommand SelectIconsGroupCommand { get; }
    public IMobileCommand SelectRiskRewardGroupCommand { get; }
    public IAsyncMobileCommand AddHorizontalLineCommand { get; }
    public IAsyncMobileCommand AddVerticalLineCommand { get; }
    public IAsyncMobileCommand AddTrendLineCommand { get; }
    public IAsyncMobileCommand AddRayCommand { get; }
    public IAsyncMobileCommand AddFibonacciRetracementCommand { get; }
    public IAsyncMobileCommand AddFibonacciExpansionCommand { get; }
    public IAsyncMobileCommand AddEquidistantPriceChannelCommand { get; }
    public IAsyncMobileCommand AddRectangleCommand { get; }
    public IAsyncMobileCommand AddTextCommand { get; }
    public IAsyncMobileCommand AddEllipseCommand { get; }
    public IAsyncMobileCommand AddArrowLineCommand { get; }
    public IAsyncMobileCommand AddTriangleCommand { get; }
    public IAsyncMobileCommand AddPitchforkAndrewsCommand { get; }
    public IAsyncMobileCommand AddPitchforkSchiffCommand { get; }
    public IAsyncMobileCommand AddPitchforkModifiedSchiffCommand { get; }
    public IAsyncMobileCommand AddFibonacciArcCommand { get; }
    public IAsyncMobileCommand AddFibonacciFanCommand { get; }
    public IAsyncMobileCommand AddFibonacciTimezonesCommand { get; }
    public IAsyncMobileCommand AddRiskRewardRiskBuyCommand { get; }
    public IAsyncMobileCommand AddRiskRewardRiskSellCommand { get; }

    /// <summary>
    /// The value is read live from the symbol context, and this class raises no change notification
    /// for it.
    /// </summary>
    public bool IsRiskRewardVisible => _symbolContext.Value.IsTradingEnabled;

    private IAsyncMobileCommand Add(DrawingType drawingType) => _asyncCommandFactory.Create(() => AddDrawing(new DrawingInfoGeneral(drawingType)));

    private decimal MinimumLots()
    {
        var volume = _symbolContext.Value.VolumeConstraints;
        // The minimum volume divided by the lot size gives the minimum in lots; a Min of 200000
        // with a LotSize of 100000 gives 2.
        return volume.Min / volume.LotSize;
    }

    private async Task AddDrawing(DrawingInfoBase drawingInfo)
    {
        // The name is read once, so the limit check and the add use the same symbol even if the
        // context changes during the await.
        var symbolName = _symbolContext.Value.Name;
        // A true result means the limit dialog was shown. Nothing is added then, and the sheet
        // stays open.
        if (await ShowDrawingsLimitService.ShowDialogIfNeeded(symbolName, _drawingRepository, _dialogService))
        {
            return;
        }

        _drawingRepository.AddDrawing(symbolName, drawingInfo, true);
        // A null sheet closes the sheet, and this happens only after a drawing has been added.
        _threadSafeChartContext.SelectedSheetContext.SetValue(null);
    }

    public override void Dispose()
    {
        // The array lists all 26 commands. A new command must be added here, or it will not be
        // disposed.
        foreach (var command in new IDisposable[]
                 {
                     SelectLinesGroupCommand, SelectPriceAdvisorsGroupCommand, SelectFiguresGroupCommand, SelectFibonacciGroupCommand,
                     SelectIconsGroupCommand, SelectRiskRewardGroupCommand, AddHorizontalLineCommand, AddVerticalLineCommand, AddTrendLineCommand,
                     AddRayCommand, AddFibonacciRetracementCommand, AddFibonacciExpansionCommand, AddEquidistantPriceChannelCommand,
                     AddRectangleCommand, AddTextCommand, AddEllipseCommand, AddArrowLineCommand, AddTriangleCommand, AddPitchforkAndrewsCommand,
                     AddPitchforkSchiffCommand, AddPitchforkModifiedSchiffCommand, AddFibonacciArcCommand, AddFibonacciFanCommand,
                     AddFibonacciTimezonesCommand, AddRiskRewardRiskBuyCommand, AddRiskRewardRiskSellCommand
                 })
        {
            command.Dispose();
        }

        base.Dispose();
    }
}
