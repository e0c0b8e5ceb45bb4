namespace Mobile.ViewModels.CreateAccount
{
    public interface ICreateDemoAccountMessages
    {
        string CanNotCreateAccount { get; }
    }
}
