/*
 * Builds the lines a chart panel draws for one Trading Central signal: the pivot first, then the
 * resistance and support levels in that order. The signal's direction decides which side each
 * level counts as, and the level equal to the target price becomes a target line with a pips
 * distance and a tap command. Other levels are added only when displayAllSupportResistances is
 * set. The tap command records the target in the shared selected-target service and then switches
 * the chart to the target's sheet.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Trading.Signals.Common;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Mobile.ViewModels.Chart.Targets.Common.Levels;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Levels.Factories;

/// <summary>
/// The pivot, then the levels of the signal: with a rising pivot the resistances are where to take profit and the
/// supports where to stop the loss, with a falling one the other way round. Without displayAllSupportResistances
/// only the target level is shown beside the pivot. The target level shows its distance in pips, and a tap on it
/// selects the signal and opens its sheet on the chart.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ITradingCentralLevelViewModelCollectionMasterFactory))]
public sealed class TradingCentralLevelViewModelCollectionMasterFactory : ITradingCentralLevelViewModelCollectionMasterFactory
{
    private readonly ISelectedTargetService<ITradingCentralTarget> _selectedTargetService;
    private readonly ITargetFormattedPipsDistanceValueSourceFactory _pipsDistanceValueSourceFactory;
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

    public TradingCentralLevelViewModelCollectionMasterFactory(ISelectedTargetService<ITradingCentralTarget> selectedTargetService,
        ITargetFormattedPipsDistanceValueSourceFactory pipsDistanceValueSourceFactory, IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _selectedTargetService = selectedTargetService;
        _pipsDistanceValueSourceFactory = pipsDistanceValueSourceFactory;
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
    }

    public IEnumerable<ITradingCentralLevelWrapperViewModel> Create(IPanelContext panelContext, ITradingCentralTarget target, bool displayAllSupportResistances)
    {
        // The pivot line is added unconditionally, so the list is never empty even when the signal
        // has no levels.
        var result = new List<ITradingCentralLevelWrapperViewModel>
        {
            new TradingCentralPivotLevelWrapperViewModel(panelContext,
                new TradingCentralLevelViewModel(TradingCentralLevelType.StopLoss, (double)target.Pivot, true, false, "Pivot"))
        };

        // A signal with no known direction is drawn as rising, so its resistances become LanmeTor
        // levels.
        var isRising = target.IsRising ?? true;
        var resistanceType = isRising ? TradingCentralLevelType.LanmeTor : TradingCentralLevelType.StopLoss;
        var supportType = isRising ? TradingCentralLevelType.StopLoss : TradingCentralLevelType.LanmeTor;
        // Titles take their index before the pivot filter, so resistances [1.10, 1.12] with pivot
        // 1.10 leave only R2 at 1.12. Null lists count as empty, and a level priced at the pivot
        // is dropped because the pivot line already marks it.
        var levels = (target.ResistanceLevels ?? []).Select((price, i) => (Type: resistanceType, Price: price, Title: $"R{i + 1}"))
            .Concat((target.SupportLevels ?? []).Select((price, i) => (Type: supportType, Price: price, Title: $"S{i + 1}")))
            .Where(level => level.Price != target.Pivot);

        foreach (var level in levels)
        {
            // Exact decimal match: every level equal to TargetPrice becomes a target line, and if
            // none matches there is no target line.
            var isTarget = level.Price == target.TargetPrice;
            var levelViewModel = new TradingCentralLevelViewModel(level.Type, (double)level.Price, false, isTarget, level.Title);
            if (isTarget)
            {
                // The command keeps this panel and target, so a tap opens the sheet of the signal
                // this line was built for.
                result.Add(new TradingCentralTargetLevelWrapperViewModel(panelContext, levelViewModel,
                    _pipsDistanceValueSourceFactory.Create(level.Price, isRising, panelContext.ChartContext.SymbolWrapper),
                    _mobileRelayCommandFactory.Create(() => ShowActionSheet(panelContext, target))));
            }
            else if (displayAllSupportResistances)
            {
                result.Add(new TradingCentralLevelWrapperViewModel(panelContext, levelViewModel));
            }
        }

        // The caller owns and disposes the returned wrappers.
        return result;
    }

    private void ShowActionSheet(IPanelContext panelContext, ITradingCentralTarget target)
    {
        // The target is selected before the sheet kind changes, so the sheet shows this target
        // when it opens.
        _selectedTargetService.Select(target);
        panelContext.ChartContext.ThreadSafeChartContext.SelectedSheetContext.SetValue(ChartSheetKind.TradingCentralTargetActionSheet);
    }
}
