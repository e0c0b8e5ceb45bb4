using System.Linq;
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Chart.Settings.Period;

/// <summary>
/// Lets the user pick the chart's period from the favourite periods (from every time-based period while there are
/// no favourites) and sets the picked one on the chart. The callers' factory (Func&lt;IChartFramePeriodContext,
/// IChartJsonContext, …&gt;) fixes the chart JSON context parameter; the command does not need it.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IShowFavoriteChartFramesDialogCommand))]
public sealed class ShowFavoriteChartFramesDialogCommand : MobileCommandBase, IShowFavoriteChartFramesDialogCommand
{
    private readonly IChartFramePeriodContext _chartFramePeriodContext;
    private readonly IDialogService _dialogService;
    private readonly IFavoriteChartFramePeriodPersistenceService _favoriteChartFramePeriodPersistenceService;

    public ShowFavoriteChartFramesDialogCommand(IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext,
        IDialogService dialogService, IFavoriteChartFramePeriodPersistenceService favoriteChartFramePeriodPersistenceService)
    {
        _chartFramePeriodContext = chartFramePeriodContext;
        _dialogService = dialogService;
        _favoriteChartFramePeriodPersistenceService = favoriteChartFramePeriodPersistenceService;
    }

    protected override async void ExecuteForMainThread()
    {
        var items = _favoriteChartFramePeriodPersistenceService.Items.Any()
            ? _favoriteChartFramePeriodPersistenceService.Items.ToArray()
            : ChartFramePeriodsForPeriodSelector.Items.ToArray();

        var result = await _dialogService.ShowSingleChoiceItemsDialogAsync(MobileStrings.YourFavoriteTimeframesPeriods, items,
            _chartFramePeriodContext.ChartFramePeriod, p => p.ToLongName(), AnalyticScreen.ShowFavoriteChartFramePeriodsDialog);

        if (result.IsSuccess && result.Value != null)
        {
            _chartFramePeriodContext.ChartFramePeriod = result.Value;
        }
    }
}
