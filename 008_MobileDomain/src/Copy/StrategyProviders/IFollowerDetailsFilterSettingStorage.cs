
/*
 * Copy history filter settings storage dedicated to follower details.
 */
namespace Mobile.Domain.Copy.StrategyProviders
{
    public interface IFollowerDetailsFilterSettingStorage : ICopyHistoryFilterSettingsStorage
    {
    }
}
