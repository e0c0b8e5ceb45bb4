/*
 * Names the four settings tab kinds: general, alerts, assets and quick trade.
 */
namespace Mobile.ViewModels.Settings
{
    public enum SettingTabKind
    {
        General,
        Alerts,
        Assets,
        QuickTrade
    }
}
