/*
 * Reports the show-status-panel setting, with a separate property for UI-thread reads and an event
 * when the setting changes.
 */
namespace Mobile.ViewModels.Controls.BalanceLine;

public interface IBalanceLineShowStatusPanelSettingReporterService
{
    bool ShowStatusPanelSetting { get; }

    bool ShowStatusPanelSettingUiThread { get; }

    event Action ShowStatusPanelSettingChanged;
}
