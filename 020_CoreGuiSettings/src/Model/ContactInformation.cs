namespace Core.GuiSettings.Model;

/// <summary>
/// How to reach the broker; any field may be empty.
/// </summary>
public class ContactInformation : ISettingsSection
{
    public string ContactEmail { get; set; }

    public string ContactPhone { get; set; }

    public string ContactFax { get; set; }

    public string ContactWeb { get; set; }
}
