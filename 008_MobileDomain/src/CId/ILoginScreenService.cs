/*
 * Shows login, sign-up or startup screens; the startup attempt reports whether it showed.
 */
namespace Mobile.Domain.CId;

public interface ILoginScreenService
{
	bool WillShowStartupScreen { get; }

	void ShowLogInScreen();

	bool TryShowStartupScreen();

	void ShowSignUpScreen();

	event Action LoginScreenIsShown;
}
