/*
 * Holds the spark chart period in a memento that is loaded once from the persistence service at
 * construction; reads return the memento's value directly. Writes update the memento, start a save
 * and then raise Changed.
 */
using Core.Container;
using Mobile.Domain.Persistence;
using Mobile.ViewModels.Persistence.Mementoes;
using Mobile.ViewModels.Settings;

namespace Mobile.ViewModels.Persistence;

/// <summary>
/// The spark chart period, kept in the stored SparkChartSettingsMemento; a change is saved and then announced.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ISparkChartSettingsStorage))]
public class SparkChartSettingsStorage : ISparkChartSettingsStorage
{
    private readonly IPersistenceService _persistenceService;
    private readonly SparkChartSettingsMemento _memento;

    public SparkChartSettingsStorage(IPersistenceService persistenceService)
    {
        _persistenceService = persistenceService;
        _memento = persistenceService.GetMementoBy<SparkChartSettingsMemento>();
    }

    public SparkChartPeriod SparkChartPeriod
    {
        get => _memento.SparkChartPeriod;
        set
        {
            // Setting the same period does nothing: there is no save and no Changed event.
            if (_memento.SparkChartPeriod == value)
            {
                return;
            }

            _memento.SparkChartPeriod = value;
            // The save is started and not awaited, so Changed fires before the save completes and
            // a failed save is not observed here.
            _ = _persistenceService.SaveMementoAsync<SparkChartSettingsMemento>();
            // Listeners read the new value, which is already stored in the memento.
            Changed?.Invoke();
        }
    }

    public event Action Changed;
}
