/*
 * Declares a target for one symbol alias and term: resistance and support level arrays around a
 * pivot, an image URL, a UTC publish time and a story. IsRising is bool? and so has three states,
 * and TargetPrice may be null.
 */
using System;
using Mobile.Domain.Trading.Signals.TradingCentral;

namespace Mobile.Domain.Trading.Signals.Common
{
    public interface ITradingCentralTarget : ITarget
    {
        decimal[] ResistanceLevels { get; }
        decimal[] SupportLevels { get; }
        decimal Pivot { get; }
        string SymbolAlias { get; }
        string ImageUrl { get; }
        TargetTerm Term { get; }
        DateTime UtcPublishTime { get; }
        /// <summary>
        /// Story is typed as the interface here, while ITradingCentralTargetData exposes the
        /// concrete TradingCentralTargetStory.
        /// </summary>
        ITradingCentralTargetStory Story { get; }
        bool? IsRising { get; }
        decimal? TargetPrice { get; }
    }
}
