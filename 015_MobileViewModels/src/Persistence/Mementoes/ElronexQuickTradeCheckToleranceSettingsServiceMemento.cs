/*
 * Persists one quick-trade setting, a nullable flag that starts as true on a new memento, and
 * registers it with the mapper under its property name through a getter and setter pair.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Persistence.Mementoes
{
    public class ElronexQuickTradeCheckToleranceSettingsServiceMemento : IRootMemento
    {
        public bool? CheckTolerance { get; set; } = true;
    }

    public class ElronexQuickTradeCheckToleranceSettingsServiceMementoMap :
        ClassMap<ElronexQuickTradeCheckToleranceSettingsServiceMemento>
    {
        public ElronexQuickTradeCheckToleranceSettingsServiceMementoMap()
        {
            Map(nameof(ElronexQuickTradeCheckToleranceSettingsServiceMemento.CheckTolerance),
                memento => memento.CheckTolerance,
                (memento, b) => memento.CheckTolerance = b);
        }
    }
}
