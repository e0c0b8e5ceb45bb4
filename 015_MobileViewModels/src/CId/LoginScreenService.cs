using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Authentication;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.CId;

/// <summary>
/// Shows the sign-in and sign-up screens as the only screen of the back stack. At start the entry screen is
/// the sign-in screen, shown when no stored sign-in can be used.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ILoginScreenService))]
public sealed class LoginScreenService : ILoginScreenService
{
    private readonly ICIdLoginPersistenceService _cIdLoginPersistenceService;
    private readonly INavigationService _navigationService;

    public LoginScreenService(
        INavigationService navigationService,
        ICIdLoginPersistenceService cIdLoginPersistenceService)
    {
        _navigationService = navigationService;
        _cIdLoginPersistenceService = cIdLoginPersistenceService;
    }

    public event Action LoginScreenIsShown;

    public bool WillShowStartupScreen =>
        !_cIdLoginPersistenceService.IsAutoLoginNeededOnStart || !_cIdLoginPersistenceService.TryGetAuthToken(out _);

    public bool TryShowStartupScreen()
    {
        if (!WillShowStartupScreen)
        {
            return false;
        }

        ShowLogInScreen();

        return true;
    }

    public void ShowLogInScreen()
    {
        _navigationService.SetBackStack(typeof(CIdLoginViewModel));
        LoginScreenIsShown.Raise();
    }

    public void ShowSignUpScreen()
    {
        _navigationService.SetBackStack(typeof(CIdCreateAccountViewModel));
        LoginScreenIsShown.Raise();
    }
}
