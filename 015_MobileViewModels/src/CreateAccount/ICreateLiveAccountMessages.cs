/*
 * Adds a CanNotCreateAccount string to the shared create-account messages contract.
 */
namespace Mobile.ViewModels.CreateAccount
{
    public interface ICreateLiveAccountMessages : ICreateAccountMessages
    {
        string CanNotCreateAccount { get; }
    }
}
