/*
 * Gives embedded GUI settings providers, per broker through a Try lookup whose out value is not
 * null on true, or the original broker's provider.
 */
using System.Diagnostics.CodeAnalysis;
using Core.GuiSettings.Model;

namespace Mobile.Domain.GuiSettings;

public interface IEmbeddedCrossBrokerGuiSettingsStorage
{
    bool TryGetGuiSectionsProvider(string immutableSimplifiedBrokerName, [NotNullWhen(true)] out IGuiSettingsSectionsProvider sectionsProvider);
    IGuiSettingsSectionsProvider GetOriginalBrokerGuiSectionsProvider();
}
