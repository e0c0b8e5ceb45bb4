/*
 * Provides the number of deposit currency digits for a follower, read from its parent account. The
 * follower's Updated event and the repository's AccountUpdated and IsReadyChanged events all call
 * Invalidate. Value looks the parent account up again on each access.
 */
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers;

[Export(typeof(IFollowerCurrencyDigitsValueSource), InstanceKind.PerDependency)]
public class FollowerCurrencyDigitsValueSource : AbstractValueSource<int>, IFollowerCurrencyDigitsValueSource
{
    private readonly IFollower _follower;
    private readonly IParentAccountsRepository _parentAccountsRepository;
    
    private int? _latestValue;

    public FollowerCurrencyDigitsValueSource(IFollower follower,
        IParentAccountsRepository parentAccountsRepository)
        : base(ThreadKind.Main)
    {
        _follower = follower;
        _parentAccountsRepository = parentAccountsRepository;

        _follower.Updated += Invalidate;
        _parentAccountsRepository.AccountUpdated += Invalidate;
        _parentAccountsRepository.IsReadyChanged += Invalidate;
    }

    /// <summary>
    /// Null while the repository is not ready, or when FindParentAccount finds nothing for this
    /// follower.
    /// </summary>
    private CId.Account.ICIdTraderAccount? ParentAccount
    {
        get
        {
            if (!_parentAccountsRepository.IsReady)
            {
                return null;
            }
            
            return _parentAccountsRepository.FindParentAccount(_follower);
        }
    }
    
    /// <summary>
    /// Falls back in order: the parent's DepositCurrencyDigits, which is then cached; the last
    /// cached value when the parent is unavailable; and 2 if no parent was ever seen. For example,
    /// after a parent with 5 digits was read, a later not-ready repository still yields 5.
    /// </summary>
    public override int Value
    {
        get
        {
            if (ParentAccount is null && _latestValue.HasValue)
            {
                return _latestValue.Value;
            }
            
            if (ParentAccount is null)
            {
                return 2;
            }

            _latestValue = ParentAccount.DepositCurrencyDigits;
            return _latestValue.Value;
        }
    }

    public void Dispose()
    {
        _follower.Updated -= Invalidate;
        _parentAccountsRepository.IsReadyChanged -= Invalidate;
        _parentAccountsRepository.AccountUpdated -= Invalidate;
    }
}
