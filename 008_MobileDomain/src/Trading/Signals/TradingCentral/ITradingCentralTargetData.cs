/*
 * Holds the data for one target keyed by symbol alias, with a UTC publish time, level arrays,
 * pivot, story and image URL; unlike ITradingCentralTarget it has no term, IsRising or target
 * price.
 */
using System;

namespace Mobile.Domain.Trading.Signals.TradingCentral
{
    public interface ITradingCentralTargetData
    {
        string SymbolAlias { get; }
        DateTime UtcPublishTime { get; }
        decimal[] ResistanceLevels { get; }
        decimal[] SupportLevels { get; }
        decimal Pivot { get; }
        TradingCentralTargetStory Story { get; }
        string ImageUrl { get; }
    }
}
