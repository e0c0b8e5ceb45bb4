/*
 * Returns a short title for an immutable simplified broker name.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Repositories
{
    public interface IBrokerShortTitleRepository : IReadyStatusProvider
    {
        string GetTitle(string immutableSimplifiedBrokerName);
    }
}
