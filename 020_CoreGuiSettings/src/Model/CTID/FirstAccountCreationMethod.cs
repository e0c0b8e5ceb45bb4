namespace Core.GuiSettings.Model.CTID;

/// <summary>
/// What happens when a user without trading accounts signs in.
/// </summary>
public enum FirstAccountCreationMethod
{
    AutoCreateDefaultDemoAccountIfNotExists,
    AutoCreateDefaultLiveAccountIfNotExists,
    AutoCreateDefaultDemoAndLiveAccountIfNotExists_DefaultDemoAccountAuthorized,
    AutoCreateDefaultDemoAndLiveAccountIfNotExists = AutoCreateDefaultDemoAndLiveAccountIfNotExists_DefaultDemoAccountAuthorized,
    AutoCreateDefaultDemoAndLiveAccountIfNotExists_DefaultLiveAccountAuthorized,
    OpenWebClientForAccountCreation,
    ExternallyAfterSigningIn,
}
