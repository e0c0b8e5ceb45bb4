namespace Core.GuiSettings.Model;

/// <summary>
/// A whole set of GUI settings, as formatters and validators take it.
/// </summary>
public interface IGuiSettings : IGuiSettingsSectionsProvider
{
}
