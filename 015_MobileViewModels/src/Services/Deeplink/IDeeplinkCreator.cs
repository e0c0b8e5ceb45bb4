/*
 * Builds absolute deep links from an account login with an optional plant, from a relative link,
 * or with no arguments.
 */
namespace Mobile.ViewModels.Services.Deeplink;

public interface IDeeplinkCreator
{
	string CreateAbsolute( int accountLogin, string plantId = null );

	string CreateAbsolute(string relativeLink);

	string CreateAbsolute();
}
