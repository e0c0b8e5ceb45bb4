/*
 * Message text used when an account cannot be created.
 */
namespace Mobile.ViewModels.CreateAccount
{
    public interface ICreateAccountMessages
    {
        string CanNotCreateAccount { get; }
    }
}
