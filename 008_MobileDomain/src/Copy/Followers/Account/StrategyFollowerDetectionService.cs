/*
 * Searches the follower repository for followers of a given strategy whose parent is the given
 * account. The strategy is matched by Id, and the parent test is delegated to the parent-checking
 * service.
 */
using System.Linq;
using Core.Container;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Domain.Copy.Followers.Account;

[Export(typeof(IStrategyFollowerDetectionService))]
public class StrategyFollowerDetectionService : IStrategyFollowerDetectionService
{
    private readonly IFollowerRepository _followerRepository;
    private readonly IParentAccountCheckingService _parentAccountCheckingService;

    public StrategyFollowerDetectionService(IFollowerRepository followerRepository,
        IParentAccountCheckingService parentAccountCheckingService)
    {
        _followerRepository = followerRepository;
        _parentAccountCheckingService = parentAccountCheckingService;
    }

    public bool IsStrategyIsFollowedFromAccount(IStrategyProvider strategyProvider, ICIdTraderAccount account)
    {
        // Returns true if at least one follower matches. An empty repository gives false.
        return _followerRepository.Followers.Any(follower =>
            follower.StrategyProvider.Id == strategyProvider.Id &&
            _parentAccountCheckingService.CheckIfAccountIsParentForFollower(account, follower)
        );
    }

    public IFollower? FindFollowerForStrategyProvider(IStrategyProvider strategyProvider, ICIdTraderAccount account)
    {
        // SingleOrDefault returns null when no follower matches and throws
        // InvalidOperationException when two or more match. The method therefore assumes at most
        // one follower per strategy and parent account.
        return _followerRepository.Followers.SingleOrDefault(follower =>
            follower.StrategyProvider.Id == strategyProvider.Id &&
            _parentAccountCheckingService.CheckIfAccountIsParentForFollower(account, follower)
        );
    }
}
