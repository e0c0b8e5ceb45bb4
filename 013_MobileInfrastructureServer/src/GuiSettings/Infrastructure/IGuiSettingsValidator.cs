/*
 * Throws when GUI settings are invalid for the given broker.
 */
using Core.GuiSettings.Model;

namespace Mobile.Infrastructure.Server.GuiSettings.Infrastructure;

public interface IGuiSettingsValidator
{
    void ThrowExceptionIfNotValid( GUISettings settings, string brokerName );
}
