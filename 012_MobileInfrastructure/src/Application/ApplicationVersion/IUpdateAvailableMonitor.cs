/*
 * Adds no members of its own to IReadyStatusProviderExtended.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Application.ApplicationVersion
{
    public interface IUpdateAvailableMonitor : IReadyStatusProviderExtended
    {
    }
}
