/*
 * Creates, on request, a local GUI settings sections provider for a simplified broker name. The
 * factory is one container singleton, and every provider it makes gets the same folder path
 * service, file service and formatter.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Core.Tools.FileManagement;
using Mobile.Domain.Application;
using Mobile.Domain.GuiSettings;
using Mobile.Infrastructure.Server.GuiSettings.Infrastructure;

namespace Mobile.Infrastructure.Server.GuiSettings.LocalStorage;

[Export(InstanceKind.Singleton, typeof(ILocalGuiSettingsSectionsProviderFactory))]
public sealed class LocalGuiSettingsSectionsProviderFactory : ILocalGuiSettingsSectionsProviderFactory
{
    private readonly IApplicationSettingsFolderPathService _folderPathService;
    private readonly IFileService _fileService;
    private readonly IGuiSettingsFormatter<GUISettings> _formatter;

    public LocalGuiSettingsSectionsProviderFactory(
        IApplicationSettingsFolderPathService folderPathService,
        IFileService fileService,
        IGuiSettingsFormatter<GUISettings> formatter )
    {
        _folderPathService = folderPathService;
        _fileService = fileService;
        _formatter = formatter;
    }

    /// <summary>
    /// Builds a new provider on every call and caches nothing, so two calls with the same name give
    /// two separate instances over the same shared services.
    /// </summary>
    public ILocalGuiSettingsSectionsProvider Create( string simplifiedBrokerName )
    {
        return new LocalGuiSettingsSectionsProvider( simplifiedBrokerName, _folderPathService, _fileService, _formatter );
    }
}
