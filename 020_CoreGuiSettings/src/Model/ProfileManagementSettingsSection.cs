/*
 * Settings section with two flags, IsEnabled and IsFluidOnboardingEnabled, both false by default.
 */
namespace Core.GuiSettings.Model;

public class ProfileManagementSettingsSection : ISettingsSection
{
    public bool IsEnabled { get; set; }

    public bool IsFluidOnboardingEnabled { get; set; }
}
