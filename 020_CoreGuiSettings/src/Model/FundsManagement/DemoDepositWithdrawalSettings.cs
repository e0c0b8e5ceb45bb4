namespace Core.GuiSettings.Model.FundsManagement;

public class DemoDepositWithdrawalSettings
{
    public bool AllowDemoDepositWithdrawalFromApplication { get; set; }

    /// <summary>
    /// When set, the deposit and withdrawal of demo accounts open DepositUrl and WithdrawalUrl.
    /// </summary>
    public bool OpenWebPage { get; set; }

    public string DepositUrl { get; set; }

    public string WithdrawalUrl { get; set; }
}
