/*
 * Ready-status provider whose Request returns a promise that completes with a ServerResult.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Partner
{
    public interface IRequestPartnerStatusService : IReadyStatusProvider
    {
        IPromise<ServerResult> Request();
    }
}
