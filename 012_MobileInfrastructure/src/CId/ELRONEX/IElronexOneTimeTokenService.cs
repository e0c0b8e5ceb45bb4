/*
 * Combines the IReadyStatusProvider contract with one asynchronous, cancellable RequestToken call
 * that returns a GetTokenResult rather than a bare string.
 */
using System.Threading.Tasks;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration.Elronex;
using Mobile.Domain.Application.Ready;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.CId.ELRONEX
{
    public interface IElronexOneTimeTokenService: IReadyStatusProvider
    {
        Task<GetTokenResult> RequestToken(IPublicCancellationToken cancellationToken);
    }
}
