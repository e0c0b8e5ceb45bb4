/*
 * Accepts the show-status-panel setting value for the balance line.
 */
namespace Mobile.ViewModels.Controls.BalanceLine;

public interface IBalanceLineShowStatusPanelSettingReceiverService
{
    void SetShowStatusPanelSetting(bool value);
}
