/*
 * Asks an external provider for a sign-in token asynchronously.
 */
namespace Mobile.Domain.CId.ThirdPartyAuthentication;

public interface IExternalTokenProvider
{
    Task<RequestExternalTokenResult> RequestToken();
}
