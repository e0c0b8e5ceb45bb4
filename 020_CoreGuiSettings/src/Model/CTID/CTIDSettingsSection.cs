/*
 * Settings section with a first-account creation method and two URL strings, null until set.
 */
namespace Core.GuiSettings.Model.CTID;

public class CTIDSettingsSection : ISettingsSection
{
    public FirstAccountCreationMethod FirstAccountCreationMethod { get; set; }

    public string CreateFirstDemoAccountUrl { get; set; }

    public string CreateFirstLiveAccountUrl { get; set; }
}
