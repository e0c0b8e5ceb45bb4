using Core.Container;
using Core.GuiSettings.Model;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories;

namespace Mobile.Infrastructure.PersistingMechanism.GUISettings;

/// <summary>
/// Holds the GUI settings sections of the broker the app works for. It is ready once a sections
/// provider has been set; SetSectionProvider replaces the sections at once. A section the
/// settings do not have (or any section before a provider is set) reads as a new section with its
/// default values.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ICIdGuiSettingsStorage))]
public class CIdGuiSettingsStorage : ReadyStatusProviderBase, ICIdGuiSettingsStorage
{
    private IGuiSettingsSectionsProvider _sectionsProvider;

    public CIdGuiSettingsStorage(IBuildConfiguration buildConfiguration)
    {
        ImmutableSimplifiedBrokerName = buildConfiguration.OriginalImmutableSimplifiedName;
    }

    public string ImmutableSimplifiedBrokerName { get; }

    public T GetSection<T>() where T : ISettingsSection
    {
        var section = _sectionsProvider?.GetSection(typeof(T));
        if (section is T typedSection)
        {
            return typedSection;
        }

        return Activator.CreateInstance<T>();
    }

    public void SetSectionProvider(IGuiSettingsSectionsProvider sectionsProvider)
    {
        if (sectionsProvider == null)
        {
            throw new ArgumentNullException(nameof(sectionsProvider));
        }

        var hadProvider = _sectionsProvider != null;
        _sectionsProvider = sectionsProvider;
        if (hadProvider && IsReady)
        {
            // Listeners re-read their sections on a readiness change, so a replaced provider is
            // announced as NotReady followed by Ready.
            IsReady = false;
        }

        IsReady = true;
    }
}
