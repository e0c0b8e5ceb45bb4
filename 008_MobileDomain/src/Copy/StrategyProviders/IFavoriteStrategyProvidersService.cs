/*
 * Asynchronously toggles a strategy provider's favorite flag and returns a bool result; the call
 * is cancellable, and the service reports readiness.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Copy.StrategyProviders
{
    public interface IFavoriteStrategyProvidersService : IReadyStatusProvider
    {
        Task<bool> ToggleIsFavorite(IStrategyProvider strategyProvider, IPublicCancellationToken cancellationToken);
    }
}
