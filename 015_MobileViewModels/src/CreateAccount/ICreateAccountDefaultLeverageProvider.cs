/*
 * Supplies the default leverage for account creation, which may be null.
 */
namespace Mobile.ViewModels.CreateAccount
{    
    public interface ICreateAccountDefaultLeverageProvider
    {
        int? Leverage { get; }
    }
}
