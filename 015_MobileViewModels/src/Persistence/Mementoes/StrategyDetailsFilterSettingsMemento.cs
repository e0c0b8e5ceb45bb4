/*
 * Distinct memento type for strategy details filters that reuses all of
 * CopyHistoryFilterSettingsMemento's members unchanged.
 */
namespace Mobile.ViewModels.Persistence.Mementoes
{
    public class StrategyDetailsFilterSettingsMemento : CopyHistoryFilterSettingsMemento
    {
    }
}
