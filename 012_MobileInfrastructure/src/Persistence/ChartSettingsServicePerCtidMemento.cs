/*
 * Per-CTID memento wrapper for ChartSettingsServiceMemento that adds nothing to its generic base.
 */
using Mobile.Domain.Persistence;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.Infrastructure.Persistence;

public class ChartSettingsServicePerCtidMemento : PerCtidMementoBase<ChartSettingsServiceMemento>
{
}
