
/*
 * Asks for an external sign-in token and returns the result asynchronously.
 */
namespace Mobile.Domain.CId.ThirdPartyAuthentication
{
	public interface IAppleTokenProvider
	{
		Task<RequestExternalTokenResult> RequestToken();
	}
}
