namespace Core.GuiSettings.Model;

public class LanguageSettingsSection : ISettingsSection
{
    /// <summary>
    /// When set, the device's culture is used and CultureName is ignored.
    /// </summary>
    public bool AutomaticallyDetectCulture { get; set; }

    public string CultureName { get; set; }
}
