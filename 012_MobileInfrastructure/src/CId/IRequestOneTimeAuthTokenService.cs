/*
 * Declares an asynchronous, cancellable request that yields a token as a plain string.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.CId
{
    public interface IRequestOneTimeAuthTokenService
    {
        Task<string> RequestToken(IPublicCancellationToken cancellationToken);
    }
}
