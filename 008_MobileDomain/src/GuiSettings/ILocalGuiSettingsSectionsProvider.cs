/*
 * Local GUI settings source with a version and an empty flag; it can await initialization, store
 * settings under a version, and load when required.
 */
using System.Threading.Tasks;
using Core.GuiSettings.Model;

namespace Mobile.Domain.GuiSettings;

public interface ILocalGuiSettingsSectionsProvider : IGuiSettingsSectionsProvider
{
    string Version { get; }
    bool IsEmpty { get; }
    Task InitializationTask();
    Task StoreAsync(string version, GUISettings guiSettings);
    void LoadIfRequired();
}
