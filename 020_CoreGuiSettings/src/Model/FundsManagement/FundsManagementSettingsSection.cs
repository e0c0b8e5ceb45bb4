namespace Core.GuiSettings.Model.FundsManagement;

/// <summary>
/// Where deposits and withdrawals are made. A null part means the option is not offered.
/// </summary>
public class FundsManagementSettingsSection : ISettingsSection
{
    public DemoDepositWithdrawalSettings DemoDepositWithdrawal { get; set; }

    public DepositWireTransferSettings DepositWireTransfer { get; set; }

    public RequestWithdrawalSettings RequestWithdrawal { get; set; }
}
