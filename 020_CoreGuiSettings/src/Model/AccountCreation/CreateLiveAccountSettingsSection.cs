/*
 * Live account creation settings: an additional-accounts flag, a creation method and AccessRights,
 * which defaults to FullAccess.
 */
namespace Core.GuiSettings.Model.AccountCreation;

public class CreateLiveAccountSettingsSection : AccountCreationSettingsSection
{
    public bool AllowCreationOfAdditionalLiveAccounts { get; set; }

    public AccountCreationMethod LiveAccountCreationMethod { get; set; }

    public AccessRights AccessRights { get; set; }
}
