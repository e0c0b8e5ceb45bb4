namespace Mobile.ViewModels.CreateAccount
{
    public interface ICreateLiveAccountMessages
    {
        string CanNotCreateAccount { get; }
    }
}
