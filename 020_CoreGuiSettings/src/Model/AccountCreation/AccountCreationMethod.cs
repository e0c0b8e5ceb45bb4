namespace Core.GuiSettings.Model.AccountCreation;

/// <summary>
/// How an account is created: inside the app, in a web view, on the broker's web page, or
/// elsewhere (externally). Several names come from older settings and share a value.
/// </summary>
public enum AccountCreationMethod
{
    AppNative,
    Inapp = AppNative,
    WebView,
    Webpage,
    Externally,
    AutoCreateDefaultAccountIfNotExists,
    OpenWebClientForAccountCreation,
}
