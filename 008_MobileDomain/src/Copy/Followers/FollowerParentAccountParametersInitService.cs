using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers.Account;

namespace Mobile.Domain.Copy.Followers;

/// <summary>
/// Finds the trader account a follower copies into and stores it on the follower as
/// ParentAccountParameters. The follower's own sub-account (same login, plant and environment)
/// names its parent through ParentAccountId. A follower whose accounts are not loaded yet is kept
/// and tried again whenever the copy accounts change.
/// </summary>
[Export(typeof(IFollowerParentAccountParametersInitService), InstanceKind.Singleton)]
public sealed class FollowerParentAccountParametersInitService : IFollowerParentAccountParametersInitService
{
    private readonly ICopyAccountsRepository _copyAccountsRepository;
    private readonly ISubAccountMatchingService _subAccountMatchingService;
    private readonly List<IFollower> _pendingFollowers = new();

    public FollowerParentAccountParametersInitService(ICopyAccountsRepository copyAccountsRepository,
        ISubAccountMatchingService subAccountMatchingService)
    {
        _copyAccountsRepository = copyAccountsRepository;
        _subAccountMatchingService = subAccountMatchingService;
        _copyAccountsRepository.Accounts.Changed += RetryPendingFollowers;
    }

    public void TryInitParentAccountParameters(IFollower follower)
    {
        ThreadAssert.IsMain();

        if (TryInit(follower))
        {
            _pendingFollowers.Remove(follower);
        }
        else if (!_pendingFollowers.Contains(follower))
        {
            _pendingFollowers.Add(follower);
        }
    }

    private void RetryPendingFollowers()
    {
        _pendingFollowers.RemoveAll(TryInit);
    }

    private bool TryInit(IFollower follower)
    {
        if (follower.ParentAccountParameters != null)
        {
            return true;
        }

        var accounts = _copyAccountsRepository.Accounts.ToList();
        var subAccount = accounts.FirstOrDefault(account => _subAccountMatchingService.CheckIfAccountMatchesFollower(account, follower));
        if (subAccount?.ParentAccountId is not { } parentAccountId)
        {
            return false;
        }

        // The parent is a top-level account of the same plant and environment; it is found by its
        // account id, or by its trader id where that is what the sub-account refers to.
        var parent = accounts
            .Where(account => account.ParentAccountId is null &&
                              account.PlantId == subAccount.PlantId &&
                              account.Environment == subAccount.Environment)
            .OrderByDescending(account => account.CtidTraderAccountId == parentAccountId)
            .FirstOrDefault(account => account.CtidTraderAccountId == parentAccountId || account.TraderId == parentAccountId);

        if (parent?.TraderId is not { } parentTraderId)
        {
            return false;
        }

        follower.SetParentAccountParameters(new ParentAccountParameters(parentTraderId, parent.PlantId, parent.Environment));
        return true;
    }
}
