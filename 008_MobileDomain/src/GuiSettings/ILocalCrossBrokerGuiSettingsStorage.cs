/*
 * Returns the local GUI settings section provider for a named broker.
 */
namespace Mobile.Domain.GuiSettings;

public interface ILocalCrossBrokerGuiSettingsStorage
{
    ILocalGuiSettingsSectionsProvider GetSettingsSectionsProviderForBroker(string simplifiedBrokerName);
}
