/*
 * Turns a Bbsp target's data into chart level view models, one for each price that is present, in
 * a fixed order: entry, confirmation, T1, T2, S1, R1, then S2, S3, R2 and R3 when requested.
 * Missing Data yields an empty list and a null price yields no level, so the result holds anywhere
 * from zero to ten levels.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Trading.Signals;
using Mobile.Domain.Trading.Signals.Bbsp;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Levels;

/// <summary>
/// The levels of a signal: the entry as a limit and the confirmation level as a stop on the signal's side, the targets
/// as forecasts, the first support and resistance (all three with displayAllSupportResistances) as limits.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IBbspLevelViewModelCollectionFactory))]
public sealed class BbspLevelViewModelCollectionFactory : IBbspLevelViewModelCollectionFactory
{
    private readonly IMobileRelayCommandFactory _relayCommandFactory;

    public BbspLevelViewModelCollectionFactory(IMobileRelayCommandFactory relayCommandFactory)
    {
        _relayCommandFactory = relayCommandFactory;
    }

    public IReadOnlyCollection<IBbspLevelViewModel> Create(IBbspTarget target, bool displayAllSupportResistances, IPanelContext panelContext)
    {
        var levels = new List<IBbspLevelViewModel>();
        var data = target.Data;
        if (data == null)
        {
            return levels;
        }

        void Add(decimal? price, BbspLevelType type, string title)
        {
            if (price.HasValue)
            {
                // Each call builds new view models and keeps no reference to them, so disposing
                // them falls to the caller.
                levels.Add(new BbspLevelViewModel(panelContext, type, price.Value, title, _relayCommandFactory));
            }
        }

        // Any direction other than Short takes the buy side; for example, a Short target with
        // Entry 1.25 gives a SellLimit level titled MobileStrings.SellLimit.
        var isShort = data.Direction == TargetDirection.Short;
        Add(data.Entry, isShort ? BbspLevelType.SellLimit : BbspLevelType.BuyLimit, isShort ? MobileStrings.SellLimit : MobileStrings.BuyLimit);
        Add(data.ConfirmationLevel, isShort ? BbspLevelType.SellStop : BbspLevelType.BuyStop, isShort ? MobileStrings.SellStop : MobileStrings.BuyStop);
        Add(data.Target, BbspLevelType.Forecast, "T1");
        Add(data.TargetAlt, BbspLevelType.Forecast, "T2");
        // Support and resistance types do not depend on direction: supports are always BuyLimit
        // and resistances always SellLimit.
        Add(data.Support, BbspLevelType.BuyLimit, "S1");
        Add(data.Resist, BbspLevelType.SellLimit, "R1");
        if (displayAllSupportResistances)
        {
            Add(data.Support2, BbspLevelType.BuyLimit, "S2");
            Add(data.Support3, BbspLevelType.BuyLimit, "S3");
            Add(data.Resist2, BbspLevelType.SellLimit, "R2");
            Add(data.Resist3, BbspLevelType.SellLimit, "R3");
        }

        return levels;
    }
}
