/*
 * Opens the named broker's local settings provider and waits for it to initialize. It then
 * compares the remote version with the stored one, and fetches and stores the full settings only
 * when the versions differ or nothing is stored. Finally it hands the local provider to the
 * account-creation storage, whose readiness this service mirrors through its base class. Clear
 * removes the provider again.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Repositories;

namespace Mobile.Infrastructure.Server.Connection.CId.GuiSettings;

/// <summary>
/// Loads the GUI settings of the broker an account is to be created for into the account-creation settings
/// storage: the stored settings, renewed first from the account server when its version differs. Ready while that
/// storage holds settings.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ICrossBrokerAccountCreationGuiSettingsLoadingService))]
public class CrossBrokerAccountCreationGuiSettingsLoadingService : ReadyStatusWrapper, ICrossBrokerAccountCreationGuiSettingsLoadingService
{
    private readonly ICIdCommunicator _cIdCommunicator;
    private readonly IRemoteGuiSettingsLoader _remoteGuiSettingsLoader;
    private readonly ILocalCrossBrokerGuiSettingsStorage _localGuiSettingsStorage;
    private readonly ICrossBrokerAccountCreationGuiSettingsStorage _storage;

    public CrossBrokerAccountCreationGuiSettingsLoadingService(
        ICIdCommunicator cIdCommunicator,
        IRemoteGuiSettingsLoader remoteGuiSettingsLoader,
        ILocalCrossBrokerGuiSettingsStorage localGuiSettingsStorage,
        ICrossBrokerAccountCreationGuiSettingsStorage storage)
        : base(storage)
    {
        _cIdCommunicator = cIdCommunicator;
        _remoteGuiSettingsLoader = remoteGuiSettingsLoader;
        _localGuiSettingsStorage = localGuiSettingsStorage;
        _storage = storage;
    }

    public async Task<bool> LoadAsync(string immutableSimplifiedName, IPublicCancellationToken cancellationToken)
    {
        var local = _localGuiSettingsStorage.GetSettingsSectionsProviderForBroker(immutableSimplifiedName);
        await local.InitializationTask();

        // Example: if the stored version is A with settings present and the server also reports A,
        // nothing is fetched. If the server reports B, the settings are fetched and stored under
        // B. A failed version or settings request skips storing and falls back to the local copy.
        if (await _remoteGuiSettingsLoader.GetVersionAsync(_cIdCommunicator, immutableSimplifiedName, cancellationToken) is Ok<string> { Value: var version }
            && (version != local.Version || local.IsEmpty)
            && await _remoteGuiSettingsLoader.GetSettingsAsync(_cIdCommunicator, immutableSimplifiedName, cancellationToken) is Ok<GUISettings> settings)
        {
            await local.StoreAsync(version, settings.Value);
        }

        // Returns false when cancelled, or only when there is neither a stored version nor stored
        // settings. An outdated local copy that is present still succeeds.
        if (cancellationToken.IsCanceled || (local.Version == null && local.IsEmpty))
        {
            return false;
        }

        // The storage becomes ready through this call, and the wrapper's readiness follows it.
        _storage.SetSectionProvider(local);
        return true;
    }

    public void Clear() => _storage.ClearProvider();
}
