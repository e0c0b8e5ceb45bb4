using Mobile.Domain.Persistence;
using System.Collections.Generic;

namespace Mobile.ViewModels.Persistence.Mementoes;

/// <summary>
/// Holds one filter record per symbol key plus a separate record for the all-symbols view.
/// </summary>
public class HistoryFilterSettingsMemento : IRootMemento
{
    /// <summary>
    /// Symbol Filter Settings Mementoes
    /// </summary>
    public Dictionary<string, HistoryFilterSymbolSettingsMemento> SymbolSettings { get; set; } = new Dictionary<string, HistoryFilterSymbolSettingsMemento>();

    /// <summary>
    /// "All Symbols" Filter Settings
    /// </summary>
    public HistoryFilterSymbolSettingsMemento AllSymbolsSettings { get; set; } = new HistoryFilterSymbolSettingsMemento();
}
