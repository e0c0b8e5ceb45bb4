/*
 * Tracks, in memory, shared trader accounts whose sharing status was New when offered. Callers add
 * accounts through AddIfNeeded, remove them, and query membership by account or by the stored
 * desired account id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Account;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Server.Account;

namespace Mobile.Infrastructure.Account
{
    [Export(typeof(IRejectedSharedAccountsService))]
    public class RejectedSharedAccountsService : IRejectedSharedAccountsService, IDisposable
    {
        /// <summary>
        /// Plain list, so membership uses the account's equality and the same account can appear
        /// more than once.
        /// </summary>
        private readonly List<ICIdTraderAccount> _accounts = new();
        private readonly IAccountsFromAllBrokersRepository _accountsFromAllBrokersRepository;
        private readonly IDesiredAccountStorage _desiredAccountStorage;
        private readonly ISharingStatusDetectionService _shareAccStatusProvider;


        public RejectedSharedAccountsService(ISharingStatusDetectionService shareAccStatusProvider,
            IAccountsFromAllBrokersRepository accountsFromAllBrokersRepository,
            IDesiredAccountStorage desiredAccountStorage)
        {
            _shareAccStatusProvider = shareAccStatusProvider;
            _accountsFromAllBrokersRepository = accountsFromAllBrokersRepository;
            _desiredAccountStorage = desiredAccountStorage;
        }

        /// <summary>
        /// Accounts with any status other than New are ignored. There is no duplicate check, so
        /// adding the same New account twice stores two entries.
        /// </summary>
        public void AddIfNeeded(ICIdTraderAccount account)
        {
            var accountSharingStatus = _shareAccStatusProvider.GetStatus(account);

            if (accountSharingStatus == AccountSharingStatus.New)
            {
                _accounts.Add(account);
            }
        }

        /// <summary>
        /// List.Remove drops only the first matching entry, and an absent account is ignored.
        /// </summary>
        public void Remove(ICIdTraderAccount account)
        {
            _accounts.Remove(account);
        }

        public bool Contains(ICIdTraderAccount account)
        {
            return _accounts.Contains(account);
        }

        /// <summary>
        /// Compares ids rather than account objects, reading DesiredCtidTraderAccountId on each
        /// check. An empty list returns false.
        /// </summary>
        public bool ContainsDesiredAccount()
        {
            return _accounts.Any(a => a.CtidTraderAccountId == _desiredAccountStorage.DesiredCtidTraderAccountId);
        }


        public void Dispose()
        {
        }
    }
}
