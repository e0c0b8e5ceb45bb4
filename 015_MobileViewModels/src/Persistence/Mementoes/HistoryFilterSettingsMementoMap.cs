/*
 * Maps HistoryFilterSettingsMemento: SymbolSettings as a dictionary and AllSymbolsSettings as a
 * reference. Each is registered under its property name taken with nameof, so renaming a property
 * also changes its key.
 */
using Mobile.Domain;
using Mobile.Domain.Persistence;
using Core.Mapper.Configuration;

namespace Mobile.ViewModels.Persistence.Mementoes;

public class HistoryFilterSettingsMementoMap : ClassMap<HistoryFilterSettingsMemento>
{
    public HistoryFilterSettingsMementoMap()
    {
        this.MapAsDictionary(
            nameof(HistoryFilterSettingsMemento.SymbolSettings),
            t => t.SymbolSettings,
            (t, value) => t.SymbolSettings = value);
        this.MapAsReference(
            nameof(HistoryFilterSettingsMemento.AllSymbolsSettings),
            m => m.AllSymbolsSettings,
        (m, value) => m.AllSymbolsSettings = value);
    }
}
