/*
 * Adds a nullable default leverage to the create-account leverage provider contract.
 */
namespace Mobile.ViewModels.CreateAccount.Live
{
    public interface ICreateLiveAccountDefaultLeverageProvider : ICreateAccountDefaultLeverageProvider
    {
        int? Leverage { get; }
    }
}
