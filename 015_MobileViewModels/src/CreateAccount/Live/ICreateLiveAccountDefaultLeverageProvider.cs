namespace Mobile.ViewModels.CreateAccount.Live
{
    public interface ICreateLiveAccountDefaultLeverageProvider
    {
        int? Leverage { get; }
    }
}
