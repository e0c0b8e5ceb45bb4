using Core.Container;
using Core.GuiSettings.Model;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories;

namespace Mobile.Infrastructure.PersistingMechanism.GUISettings;

/// <summary>
/// The GUI settings sections of the broker an account is being created for, kept apart from the settings of the
/// broker the app works for. Until a cross-broker sections provider is set (and after ClearProvider) that broker is the
/// app's own: its sections and readiness are those of the app's GUI settings storage. A section the settings do not
/// have reads as a new section with its default values.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IAccountCreationGuiSettingsStorage), typeof(ICrossBrokerAccountCreationGuiSettingsStorage))]
public class AccountCreationGuiSettingsStorage : ReadyStatusProviderBase, IAccountCreationGuiSettingsStorage, ICrossBrokerAccountCreationGuiSettingsStorage
{
    private readonly ICIdGuiSettingsStorage _appStorage;
    private IGuiSettingsSectionsProvider _sectionsProvider;

    public AccountCreationGuiSettingsStorage(IBuildConfiguration buildConfiguration, ICIdGuiSettingsStorage appStorage)
    {
        ImmutableSimplifiedBrokerName = buildConfiguration.OriginalImmutableSimplifiedName;
        _appStorage = appStorage;
        _appStorage.IsReadyChanged += () => IsReady = _sectionsProvider != null || _appStorage.IsReady;
        IsReady = _appStorage.IsReady;
    }

    public string ImmutableSimplifiedBrokerName { get; }

    public T GetSection<T>() where T : ISettingsSection =>
        _sectionsProvider == null ? _appStorage.GetSection<T>()
        : _sectionsProvider.GetSection(typeof(T)) is T section ? section : Activator.CreateInstance<T>();

    public void SetSectionProvider(IGuiSettingsSectionsProvider sectionsProvider)
    {
        ArgumentNullException.ThrowIfNull(sectionsProvider);
        if (_sectionsProvider != null && IsReady)
        {
            // Listeners re-read their sections on a readiness change, so a replaced provider is announced as NotReady, then Ready.
            IsReady = false;
        }

        _sectionsProvider = sectionsProvider;
        IsReady = true;
    }

    public void ClearProvider()
    {
        _sectionsProvider = null;
        IsReady = false;
        IsReady = _appStorage.IsReady;
    }
}
