/*
 * Account type passed to CreateAccountByOAuthLink: a demo account or a live one.
 */
namespace Mobile.ViewModels.CreateAccount
{    
    public enum AccountCreationType
    {
        Demo,
        Live
    }
}
