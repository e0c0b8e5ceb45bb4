/*
 * Exposes a broker name and returns typed settings sections. It takes its sections provider
 * through SetSectionProvider.
 */
using Core.GuiSettings.Model;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Repositories
{
    public interface ICIdGuiSettingsStorage : IReadyStatusProviderExtended
    {
        string ImmutableSimplifiedBrokerName { get; }

        T GetSection<T>() where T : ISettingsSection;

        void SetSectionProvider(IGuiSettingsSectionsProvider sectionsProvider);
    }
}
