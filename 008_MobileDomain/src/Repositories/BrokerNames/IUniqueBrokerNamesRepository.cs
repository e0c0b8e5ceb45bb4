/*
 * Publishes broker names as an observable string collection behind a ready status.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Repositories.BrokerNames
{
    public interface IUniqueBrokerNamesRepository : IReadyStatusProvider
    {
        IRepositoryItems<string> BrokerNames { get; }
    }
}
