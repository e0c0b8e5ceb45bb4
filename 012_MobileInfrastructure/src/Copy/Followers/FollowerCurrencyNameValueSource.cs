/*
 * Gives the deposit currency of the account the repository finds as the follower's parent. Value
 * is computed on every read. It is null while the repository is not ready or when no parent
 * account is found. Changes to the follower, to any account, and to the repository's readiness all
 * raise Invalidated. Dispose removes those three handlers.
 */
using System;
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Services.Copy;

namespace Mobile.Infrastructure.Copy.Followers
{
    /// <summary>
    /// The deposit currency of the follower's parent account; null while the account is not known.
    /// </summary>
    [Export(typeof(IFollowerCurrencyNameValueSource), InstanceKind.PerDependency)]
    public class FollowerCurrencyNameValueSource : AbstractValueSource<string>, IFollowerCurrencyNameValueSource, IDisposable
    {
        private readonly IFollower _follower;
        private readonly IParentAccountsRepository _parentAccountsRepository;

        public FollowerCurrencyNameValueSource(IFollower follower, IParentAccountsRepository parentAccountsRepository)
            : base(ThreadKind.Main)
        {
            _follower = follower;
            _parentAccountsRepository = parentAccountsRepository;

            _follower.Updated += Invalidate;
            // Any account update invalidates, not only this follower's parent, since the handler
            // gets no account to compare.
            _parentAccountsRepository.AccountUpdated += Invalidate;
            _parentAccountsRepository.IsReadyChanged += Invalidate;
        }

        public override string Value => _parentAccountsRepository.IsReady ? _parentAccountsRepository.FindParentAccount(_follower)?.DepositCurrency : null;

        public void Dispose()
        {
            _follower.Updated -= Invalidate;
            _parentAccountsRepository.AccountUpdated -= Invalidate;
            _parentAccountsRepository.IsReadyChanged -= Invalidate;
        }
    }
}
