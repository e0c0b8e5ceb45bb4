/*
 * Supplies the trader account that belongs to one follower, taken from the copy accounts
 * repository. It counts as ready only when the repository is ready and holds a matching account.
 * It recomputes that state once in the constructor and again whenever the repository's readiness
 * or account list changes. GetAsync waits for readiness before reading Account.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Extensions;

namespace Mobile.Domain.Copy.Followers;

[Export(typeof(IFollowerAccountProvider), InstanceKind.PerDependency)]
public class FollowerAccountProvider : ReadyStatusProviderBase, IFollowerAccountProvider, IDisposable
{
    private readonly ICopyAccountsRepository _copyAccountsRepository;
    private readonly IFollower _follower;

    public FollowerAccountProvider(IFollower follower,
        ICopyAccountsRepository copyAccountsRepository)
        : base(ThreadKind.Main)
    {
        _follower = follower;
        _copyAccountsRepository = copyAccountsRepository;

        _copyAccountsRepository.IsReadyChanged += UpdateIsReady;
        _copyAccountsRepository.Accounts.Changed += UpdateIsReady;

        UpdateIsReady();
    }

    /// <summary>
    /// Single throws when no account or more than one account matches, so read this only after the
    /// provider is ready, as GetAsync does.
    /// </summary>
    public ICIdTraderAccount Account =>
        _copyAccountsRepository.Accounts.Single(
            a => a.IsTraderAccountFor(_follower));

    public async Task<ICIdTraderAccount> GetAsync(IPublicCancellationToken cancellationToken)
    {
        await this.ReadyAsync(cancellationToken);

        return Account;
    }

    private void UpdateIsReady()
    {
        IsReady = CalculateIsReady();
    }

    private bool CalculateIsReady()
    {
        return _copyAccountsRepository.IsReady &&
               _copyAccountsRepository.Accounts
                   .Any(a => a.IsTraderAccountFor(_follower));
    }

    /// <summary>
    /// Detaches the two handlers added in the constructor.
    /// </summary>
    public void Dispose()
    {
        _copyAccountsRepository.IsReadyChanged -= UpdateIsReady;
        _copyAccountsRepository.Accounts.Changed -= UpdateIsReady;
    }
}
