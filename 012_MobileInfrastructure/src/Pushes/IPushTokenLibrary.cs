/*
 * Declares a push token library that reports readiness through IReadyStatusProviderExtended.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Pushes
{
    public interface IPushTokenLibrary : IReadyStatusProviderExtended
    {
    }
}
