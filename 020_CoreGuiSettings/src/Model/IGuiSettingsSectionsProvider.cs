namespace Core.GuiSettings.Model;

public interface IGuiSettingsSectionsProvider
{
    /// <summary>
    /// The section of the given type, or null when the settings have none.
    /// </summary>
    ISettingsSection GetSection(Type sectionType);
}
