/*
 * Creates a local GUI settings sections provider for one simplified broker name.
 */
using Mobile.Domain.GuiSettings;

namespace Mobile.Infrastructure.Server.GuiSettings.LocalStorage;

public interface ILocalGuiSettingsSectionsProviderFactory
{
    ILocalGuiSettingsSectionsProvider Create( string simplifiedBrokerName );
}
