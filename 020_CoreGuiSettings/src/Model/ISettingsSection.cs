namespace Core.GuiSettings.Model;

/// <summary>
/// One section of a broker's GUI settings, found by its type.
/// </summary>
public interface ISettingsSection
{
}
