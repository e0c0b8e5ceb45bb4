/*
 * Ready-status provider for one GUI settings section; it is covariant in the section type.
 */
using Core.GuiSettings.Model;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.GuiSettings;

public interface IGuiSettings<out TSection> : IReadyStatusProviderExtended where TSection : ISettingsSection
{
    TSection Section { get; }
}
