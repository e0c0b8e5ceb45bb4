/*
 * Full-screen tabbed settings fragment for SettingsViewModel, adding no members of its own.
 */
using Mobile.ViewModels.Settings;

namespace Mobile.Droid.miriNex.Views.Settings
{
    public class SettingsView : BaseFullScreenTabbedFragment<SettingsViewModel>
    {
    }
}
