using Core.GuiSettings.Model;

namespace Mobile.Domain.GuiSettings;

/// <summary>
/// A GUI settings section read from the settings of the broker an account is being created for,
/// which may differ from the current broker.
/// </summary>
public interface ICreateAccountGuiSettings<out TSection> : IGuiSettings<TSection> where TSection : ISettingsSection
{
}
