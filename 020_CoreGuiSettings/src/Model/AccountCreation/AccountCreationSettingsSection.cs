namespace Core.GuiSettings.Model.AccountCreation;

/// <summary>
/// What a new account gets by default, and where it is created when not in the app.
/// </summary>
public abstract class AccountCreationSettingsSection : ISettingsSection
{
    public AccountType AllowedAccountTypes { get; set; }

    public int DefaultLeverage { get; set; }

    public string DefaultGroupId { get; set; }

    public string CreateAccountUrl { get; set; }
}
