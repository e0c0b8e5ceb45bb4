/*
 * Demo account creation settings: an additional-accounts flag, a creation method and a default
 * deposit, all defaulting to zero values.
 */
namespace Core.GuiSettings.Model.AccountCreation;

public class CreateDemoAccountSettingsSection : AccountCreationSettingsSection
{
    public bool AllowCreationOfAdditionalDemoAccounts { get; set; }

    public AccountCreationMethod DemoAccountCreationMethod { get; set; }

    public decimal DefaultDeposit { get; set; }
}
