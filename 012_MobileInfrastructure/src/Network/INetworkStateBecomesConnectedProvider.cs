/*
 * Exposes BecomesConnected as a Task rather than an event, so callers await it instead of
 * subscribing.
 */
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Network
{
    public interface INetworkStateBecomesConnectedProvider
    {
        Task BecomesConnected { get; }
    }
}
