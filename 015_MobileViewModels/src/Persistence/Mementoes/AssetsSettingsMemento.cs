/*
 * Holds persisted trading mode settings per asset class, keyed by a long identifier; the
 * constructor starts it with an empty dictionary rather than null.
 */
using Mobile.Domain.Persistence;
using System.Collections.Generic;

namespace Mobile.ViewModels.Persistence.Mementoes;

public class AssetsSettingsMemento : IRootMemento
{
    public AssetsSettingsMemento()
    {
        AssetClasses = new Dictionary<long, TradingModeMemento>();
    }

    /// <summary>
    /// Asset Classes
    /// </summary>
    public Dictionary<long, TradingModeMemento> AssetClasses { get; set; }
}
