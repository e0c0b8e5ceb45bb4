using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Trading.Signals.Common;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Levels.Factories;

/// <summary>
/// The pivot, then the levels of the signal: with a rising pivot the resistances are where to take profit and the
/// supports where to stop the loss, with a falling one the other way round. Without displayAllSupportResistances
/// only the target level is shown beside the pivot.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ITradingCentralLevelViewModelCollectionMasterFactory))]
public sealed class TradingCentralLevelViewModelCollectionMasterFactory : ITradingCentralLevelViewModelCollectionMasterFactory
{
    public IEnumerable<ITradingCentralLevelWrapperViewModel> Create(IPanelContext panelContext, ITradingCentralTarget target, bool displayAllSupportResistances)
    {
        var result = new List<ITradingCentralLevelWrapperViewModel>
        {
            new TradingCentralPivotLevelWrapperViewModel(panelContext,
                new TradingCentralLevelViewModel(TradingCentralLevelType.StopLoss, (double)target.Pivot, true, false, "Pivot"))
        };

        var isRising = target.IsRising ?? true;
        var resistanceType = isRising ? TradingCentralLevelType.LanmeTor : TradingCentralLevelType.StopLoss;
        var supportType = isRising ? TradingCentralLevelType.StopLoss : TradingCentralLevelType.LanmeTor;
        var levels = (target.ResistanceLevels ?? []).Select((price, i) => (Type: resistanceType, Price: price, Title: $"R{i + 1}"))
            .Concat((target.SupportLevels ?? []).Select((price, i) => (Type: supportType, Price: price, Title: $"S{i + 1}")))
            .Where(level => level.Price != target.Pivot);

        foreach (var level in levels)
        {
            var isTarget = level.Price == target.TargetPrice;
            if (displayAllSupportResistances || isTarget)
            {
                result.Add(new TradingCentralLevelWrapperViewModel(panelContext,
                    new TradingCentralLevelViewModel(level.Type, (double)level.Price, false, isTarget, level.Title)));
            }
        }

        return result;
    }
}
