using Core.Container;
using Core.GuiSettings.Model;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Repositories;

namespace Mobile.Infrastructure.Server.Connection.CId.GuiSettings;

/// <summary>
/// Gives the app the GUI settings of the broker of the account it signs in to: the account server's version is
/// compared with the one stored on the device, newer settings are downloaded and stored, and the stored settings
/// become the app's settings. When the server cannot be asked, the settings stored before are used.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ICrossBrokerGuiSettingsApplyService))]
public class CrossBrokerGuiSettingsApplyService : ICrossBrokerGuiSettingsApplyService
{
    private readonly ICIdCommunicator _cIdCommunicator;
    private readonly IRemoteGuiSettingsLoader _remoteGuiSettingsLoader;
    private readonly ILocalCrossBrokerGuiSettingsStorage _localGuiSettingsStorage;
    private readonly ICIdGuiSettingsStorage _guiSettingsStorage;
    private (ILocalGuiSettingsSectionsProvider Provider, string Version) _applied;

    public CrossBrokerGuiSettingsApplyService(
        ICIdCommunicator cIdCommunicator,
        IRemoteGuiSettingsLoader remoteGuiSettingsLoader,
        ILocalCrossBrokerGuiSettingsStorage localGuiSettingsStorage,
        ICIdGuiSettingsStorage guiSettingsStorage)
    {
        _cIdCommunicator = cIdCommunicator;
        _remoteGuiSettingsLoader = remoteGuiSettingsLoader;
        _localGuiSettingsStorage = localGuiSettingsStorage;
        _guiSettingsStorage = guiSettingsStorage;
    }

    public async Task LoadAndApplyGuiSettingsIfRequiredAsync(string brokerName, IPublicCancellationToken cancellationToken)
    {
        var local = _localGuiSettingsStorage.GetSettingsSectionsProviderForBroker(brokerName);
        await local.InitializationTask();

        if (await _remoteGuiSettingsLoader.GetVersionAsync(_cIdCommunicator, brokerName, cancellationToken) is Ok<string> { Value: var version }
            && (version != local.Version || local.IsEmpty)
            && await _remoteGuiSettingsLoader.GetSettingsAsync(_cIdCommunicator, brokerName, cancellationToken) is Ok<GUISettings> settings)
        {
            await local.StoreAsync(version, settings.Value);
        }

        var hasSettings = local.Version != null || !local.IsEmpty;
        if (cancellationToken.IsCanceled || !hasSettings || _applied == (local, local.Version))
        {
            return;
        }

        _applied = (local, local.Version);
        _guiSettingsStorage.SetSectionProvider(local);
    }
}
