namespace Core.GuiSettings.Model;

/// <summary>
/// A broker's GUI settings: its sections, at most one of each type.
/// </summary>
public class GUISettings : IGuiSettings
{
    private readonly Dictionary<Type, ISettingsSection> _sections = new();

    public GUISettings()
    {
    }

    public GUISettings(IEnumerable<ISettingsSection> sections)
    {
        foreach (var section in sections)
        {
            SetSection(section);
        }
    }

    public IReadOnlyCollection<ISettingsSection> Sections => _sections.Values;

    public ISettingsSection GetSection(Type sectionType) => _sections.GetValueOrDefault(sectionType);

    /// <summary>
    /// Adds the section, replacing one of the same type.
    /// </summary>
    public void SetSection(ISettingsSection section)
    {
        ArgumentNullException.ThrowIfNull(section);
        _sections[section.GetType()] = section;
    }
}
