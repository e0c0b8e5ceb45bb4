/*
 * Immutable snapshot of one symbol's published levels, pivot, story and image link, copied into
 * TradingCentralTarget by its Update method.
 */
using System;

namespace Mobile.Domain.Trading.Signals.TradingCentral;

public record TradingCentralTargetData : ITradingCentralTargetData
{
    public string SymbolAlias { get; init; }

    public DateTime UtcPublishTime { get; init; }

    public decimal[] ResistanceLevels { get; init; }

    public decimal[] SupportLevels { get; init; }

    public decimal Pivot { get; init; }

    public TradingCentralTargetStory Story { get; init; }

    public string ImageUrl { get; init; }
}
