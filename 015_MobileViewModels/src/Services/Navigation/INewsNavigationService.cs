namespace Mobile.ViewModels.Services.Navigation
{
    public interface INewsNavigationService
    {
    }
}
