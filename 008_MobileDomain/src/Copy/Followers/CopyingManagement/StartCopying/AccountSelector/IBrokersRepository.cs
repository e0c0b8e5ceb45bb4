/*
 * Readiness-reporting collection of broker entries for the copy account selector.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector
{
    public interface IBrokersRepository : IReadyStatusProvider
    {
        IRepositoryItems<BrokerAccountSelectorItem> Items { get; }
    }
}
