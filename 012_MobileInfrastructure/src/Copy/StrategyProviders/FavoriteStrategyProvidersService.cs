/*
 * Toggles whether a strategy provider is in the user's favorites by sending a mark or unmark
 * request through the CId communicator and reporting the server's success flag. The communicator
 * is also passed to the ReadyStatusWrapper base, and the class is exported as a singleton.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Infrastructure.Copy.StrategyProviders;

[Export(InstanceKind.Singleton, typeof(IFavoriteStrategyProvidersService))]
public sealed class FavoriteStrategyProvidersService : ReadyStatusWrapper, IFavoriteStrategyProvidersService
{
    private readonly ICIdCommunicator _cIdCommunicator;

    public FavoriteStrategyProvidersService(ICIdCommunicator cIdCommunicator) : base(cIdCommunicator)
    {
        _cIdCommunicator = cIdCommunicator;
    }

    public Task<bool> ToggleIsFavorite(IStrategyProvider strategyProvider, IPublicCancellationToken cancellationToken)
    {
        // The request is chosen from the provider's current IsFavorite value: true sends unmark
        // and false sends mark. The provider object itself is not changed here.
        return strategyProvider.IsFavorite
            ? RemoveFromFavorites(strategyProvider.Id, cancellationToken)
            : AddToFavorites(strategyProvider.Id, cancellationToken);
    }

    private async Task<bool> RemoveFromFavorites(long strategyProviderId, IPublicCancellationToken cancellationToken)
    {
        var res = await _cIdCommunicator.SendRequestAsTask<ProtoJMUnmarkFavoriteStrategyProviderRes>(
            new ProtoJMUnmarkFavoriteStrategyProviderReq
            {
                StrategyProviderId = strategyProviderId
            },
            cancellationToken);

        // Only the response's Succeed flag is returned to the caller.
        return res.Succeed;
    }

    private async Task<bool> AddToFavorites(long strategyProviderId, IPublicCancellationToken cancellationToken)
    {
        var res = await _cIdCommunicator.SendRequestAsTask<ProtoJMMarkFavoriteStrategyProviderRes>(
            new ProtoJMMarkFavoriteStrategyProviderReq
            {
                StrategyProviderId = strategyProviderId
            },
            cancellationToken);

        return res.Succeed;
    }
}
