/*
 * Describes the sheet for adding chart drawings, grouped into tabs. Synchronous Select commands
 * change SelectedDrawingGroup, and there is one command for each value of the SelectedDrawingGroup
 * enum. The Add commands, listed under group headings, are asynchronous IAsyncMobileCommand
 * instances. The factory gives the sheet the shared chart context, the main-thread drawing
 * repository, the frame-period context and the symbol context. IsRiskRewardVisible lets the view
 * hide the risk-reward group's controls. The sheet is disposable, so its owner has to dispose it
 * when the sheet is torn down.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Commands.Async;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet;

public interface IChartDrawingsSheetViewModel : IViewModel, IDisposable
{
    /// <summary>
    /// The value is read-only here; it changes only through the Select*GroupCommand members below.
    /// </summary>
    SelectedDrawingGroup SelectedDrawingGroup { get; }

    IMobileCommand SelectLinesGroupCommand { get; }
    IMobileCommand SelectPriceAdvisorsGroupCommand { get; }
    IMobileCommand SelectFiguresGroupCommand { get; }
    IMobileCommand SelectFibonacciGroupCommand { get; }
    IMobileCommand SelectIconsGroupCommand { get; }
    IMobileCommand SelectRiskRewardGroupCommand { get; }

    //Lines
    IAsyncMobileCommand AddHorizontalLineCommand { get; }
    /// <summary>
    /// The Add commands are IAsyncMobileCommand, unlike the Select commands, so a view can await or
    /// track their completion.
    /// </summary>
    IAsyncMobileCommand AddVerticalLineCommand { get; }
    IAsyncMobileCommand AddTrendLineCommand { get; }
    IAsyncMobileCommand AddRayCommand { get; }

    //Fibonacci
    IAsyncMobileCommand AddFibonacciRetracementCommand { get; }
    IAsyncMobileCommand AddFibonacciExpansionCommand { get; }
    IAsyncMobileCommand AddEquidistantPriceChannelCommand { get; }

    //Figures
    IAsyncMobileCommand AddRectangleCommand { get; }
    IAsyncMobileCommand AddTextCommand { get; }
    IAsyncMobileCommand AddEllipseCommand { get; }
    IAsyncMobileCommand AddArrowLineCommand { get; }
    IAsyncMobileCommand AddTriangleCommand { get; }

    //Price Advisors
    IAsyncMobileCommand AddPitchforkAndrewsCommand { get; }
    IAsyncMobileCommand AddPitchforkSchiffCommand { get; }
    IAsyncMobileCommand AddPitchforkModifiedSchiffCommand { get; }
    IAsyncMobileCommand AddFibonacciArcCommand { get; }
    IAsyncMobileCommand AddFibonacciFanCommand { get; }
    IAsyncMobileCommand AddFibonacciTimezonesCommand { get; }

    //Risk Reward
    IAsyncMobileCommand AddRiskRewardRiskBuyCommand { get; }
    IAsyncMobileCommand AddRiskRewardRiskSellCommand { get; }

    /// <summary>
    /// This flag lets the view show or hide the risk-reward group and its buy and sell commands.
    /// </summary>
    bool IsRiskRewardVisible { get; }
}
