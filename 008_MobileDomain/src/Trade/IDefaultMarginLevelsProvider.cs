using System.Collections.Generic;

namespace Mobile.Domain.Trade;

/// <summary>
/// Only a level strictly below RestrictedMarginLevel restricts the button; a level exactly equal to
/// it leaves the button available.
/// </summary>
public interface IDefaultMarginLevelsProvider
{
    /// <summary>
    /// Show alerts for each specified margin level.
    /// </summary>
    IEnumerable<decimal> DefaultMarginLevels { get; }

    /// <summary>
    /// If margin level is less than this value, then fn button (MOM) must be unavailable
    /// </summary>
    decimal RestrictedMarginLevel { get; }
}
