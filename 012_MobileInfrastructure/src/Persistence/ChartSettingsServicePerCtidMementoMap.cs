/*
 * Mapping for the per-CTID chart settings memento that relies entirely on the generic base map.
 */
using Mobile.Domain.Persistence;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.Infrastructure.Persistence;

public class ChartSettingsServicePerCtidMementoMap : PerCtidMementoBaseMap<ChartSettingsServicePerCtidMemento, ChartSettingsServiceMemento>
{
}
