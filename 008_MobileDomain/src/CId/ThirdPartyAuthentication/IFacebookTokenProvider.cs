
/*
 * Requests an external sign-in token and returns a RequestExternalTokenResult asynchronously.
 */
namespace Mobile.Domain.CId.ThirdPartyAuthentication
{
	public interface IFacebookTokenProvider
	{
		Task<RequestExternalTokenResult> RequestToken();
	}
}
