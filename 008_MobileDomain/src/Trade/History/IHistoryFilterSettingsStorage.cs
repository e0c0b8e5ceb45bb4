/*
 * Stores history filter settings for each symbol and for all symbols together, and reports whether
 * each set is still default. It raises separate events when the sorting or the period changes,
 * either for one symbol, with the symbol name as argument, or for all symbols.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Application.Ready;


namespace Mobile.Domain.Trade.History;

public interface IHistoryFilterSettingsStorage
{
    IHistoryFilterSymbolSettings CurrentAllSymbolsSettings { get; }

    bool IsAllSymbolsSettingsDefault { get; }

    IHistoryFilterSymbolSettings GetCurrentSettingsForSymbol(string symbolName);

    event Action<string> SortingChangedForSymbol;

    event Action SortingChangedForAll;

    event Action<string> PeriodChangedForSymbol;

    event Action PeriodChangedForAll;

    void ApplySettings(IHistoryFilterSymbolSettings settings, string symbolName);

    void ApplyAllSymbolsSettings(IHistoryFilterSymbolSettings settings);

    /// <summary>
    /// Returns the collection of settings used to build a history request.
    /// </summary>
    IEnumerable<IHistoryFilterSymbolSettings> GetSettingsForRequest();

    bool GetIsSettingsDefaultForSymbol(string symbolName);
}
