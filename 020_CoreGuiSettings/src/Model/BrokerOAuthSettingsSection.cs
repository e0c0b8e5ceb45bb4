using Core.GuiSettings.Model.AccountCreation;

namespace Core.GuiSettings.Model;

/// <summary>
/// Pages of the broker's own site used when the broker signs users in (broker OAuth), and the
/// demo account created inside the app in that mode.
/// </summary>
public class BrokerOAuthSettingsSection : ISettingsSection
{
    public string LiveAccountCreationPageUrl { get; set; }

    public string DemoAccountCreationPageUrl { get; set; }

    public string CredentialsChangingPageUrl { get; set; }

    public string AccountDeletionPageUrl { get; set; }

    public string LiveAccountsDepositPageUrl { get; set; }

    public string DemoAccountsDepositPageUrl { get; set; }

    public string LiveAccountsWithdrawalPageUrl { get; set; }

    public string DemoAccountsWithdrawalPageUrl { get; set; }

    public bool AllowDemoAccountsDeposit { get; set; }

    public bool AllowDemoAccountsWithdrawal { get; set; }

    public bool AllowCreationOfAdditionalDemoAccountsInBrokerOAuth { get; set; }

    public string InAppDemoAccountDefaultGroupId { get; set; }

    public AccountType InAppDemoAccountAllowedAccountTypes { get; set; }

    public int InAppDemoAccountDefaultLeverage { get; set; }

    public decimal InAppDemoAccountDefaultDeposit { get; set; }

    public AccountCreationMethod FirstDemoAccountCreationMethod { get; set; }

    public EnvironmentType FirstAccountType { get; set; }
}
