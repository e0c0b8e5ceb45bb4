/*
 * Builds an absolute deep link that includes the inviter, optionally from a relative part.
 */
namespace Mobile.ViewModels.Services.Deeplink;

public interface IShareDeeplinkCreator
{
	string CreateAbsoluteWithInviter(string relative = "");
}
