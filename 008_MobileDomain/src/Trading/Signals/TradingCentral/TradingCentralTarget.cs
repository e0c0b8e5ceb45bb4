/*
 * Holds one symbol's target levels for a fixed term. Update copies a data snapshot in, works out a
 * direction and a target price, marks the target ready and raises Updated.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Trading.Signals.Common;

namespace Mobile.Domain.Trading.Signals.TradingCentral;

public class TradingCentralTarget : ReadyStatusProviderBase, ITradingCentralTarget
{
    public TradingCentralTarget(string symbolAlias, TargetTerm term)
    {
        Term = term;
        SymbolAlias = symbolAlias;
    }

    public event Action Updated;

    public decimal[] ResistanceLevels { get; private set; }

    public decimal[] SupportLevels { get; private set; }

    public decimal Pivot { get; private set; }

    public string SymbolAlias { get; }

    public string ImageUrl { get; private set; }

    public TargetTerm Term { get; }

    public DateTime UtcPublishTime { get; private set; }

    public ITradingCentralTargetStory Story { get; private set; }

    public bool? IsRising { get; private set; }

    public decimal? TargetPrice { get; private set; }

    public void Update(ITradingCentralTargetData tradingCentralTargetData)
    {
        ResistanceLevels = tradingCentralTargetData.ResistanceLevels;
        SupportLevels = tradingCentralTargetData.SupportLevels;
        Pivot = tradingCentralTargetData.Pivot;
        UtcPublishTime = tradingCentralTargetData.UtcPublishTime;
        Story = tradingCentralTargetData.Story;
        ImageUrl = tradingCentralTargetData.ImageUrl;
        // Rising when the pivot equals the first support level. For example, pivot 1.10 with
        // support [1.10, 1.08] and resistance [1.12, 1.15] is rising, so the target is 1.15. This
        // stays null when the array that is read has too few entries.
        IsRising = SupportLevels.Length > 0 ? Pivot == SupportLevels[0] : (bool?)null;
        // For example, pivot 1.11 with support [1.09, 1.07] is not rising, so the support levels
        // are read.
        var targetLevels = IsRising == true ? ResistanceLevels : SupportLevels;
        // The target is always the second entry of the chosen array, giving 1.07 in that case. It
        // is null when no direction was found or that array has fewer than two entries.
        TargetPrice = IsRising.HasValue && targetLevels.Length > 1 ? targetLevels[1] : (decimal?)null;
        // Ready is set before Updated is raised, so handlers see the new values as ready.
        IsReady = true;
        Updated.Raise();
    }
}
