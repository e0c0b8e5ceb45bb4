namespace Mobile.ViewModels.Services.Navigation.CloseScreen;

public interface ICloseScreenServiceFactory
{
    /// <summary>
    /// A new service, not yet initialized with the screen it closes.
    /// </summary>
    ICloseScreenService Create();
}
