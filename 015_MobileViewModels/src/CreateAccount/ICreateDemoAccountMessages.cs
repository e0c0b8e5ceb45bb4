/*
 * Adds a CanNotCreateAccount string to the shared create-account messages contract.
 */
namespace Mobile.ViewModels.CreateAccount
{
    public interface ICreateDemoAccountMessages : ICreateAccountMessages
    {
        string CanNotCreateAccount { get; }
    }
}
