
/*
 * Asks for an external sign-in token and returns the request's result asynchronously.
 */
namespace Mobile.Domain.CId.ThirdPartyAuthentication
{
	public interface IGoogleTokenProvider
	{
		Task<RequestExternalTokenResult> RequestToken();
	}
}
