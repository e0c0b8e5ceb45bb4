namespace Mobile.ViewModels.Services.Navigation;

/// <summary>
/// What the caller can do with a funds management action: show any of them, or only open a page in
/// the system browser.
/// </summary>
public enum FundsManagementActionMode
{
    Default,
    OpenFundsManagementInBrowser
}
