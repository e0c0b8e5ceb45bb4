
/*
 * Copy history filter settings storage dedicated to strategy details.
 */
namespace Mobile.Domain.Copy.StrategyProviders
{
    public interface IStrategyDetailsFilterSettingStorage : ICopyHistoryFilterSettingsStorage
    {
    }
}
