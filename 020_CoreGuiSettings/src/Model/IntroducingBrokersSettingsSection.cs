/*
 * Settings section with one flag, EnablePartnerCenter, which is false by default.
 */
namespace Core.GuiSettings.Model;

public class IntroducingBrokersSettingsSection : ISettingsSection
{
    public bool EnablePartnerCenter { get; set; }
}
