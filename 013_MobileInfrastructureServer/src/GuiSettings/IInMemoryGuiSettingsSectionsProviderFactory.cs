/*
 * Builds an in-memory GUI settings sections provider from settings and a version.
 */
using Core.GuiSettings.Model;

namespace Mobile.Infrastructure.Server.GuiSettings;

public interface IInMemoryGuiSettingsSectionsProviderFactory
{
    IGuiSettingsSectionsProvider Create( GUISettings settings, string version );
}
