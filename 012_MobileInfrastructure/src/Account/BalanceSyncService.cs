/*
 * Keeps the current trader account's balance in step with the trading account info repository. The
 * constructor subscribes to the repository's Updated event, and Dispose removes that subscription.
 */
using System;
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.User;

namespace Mobile.Infrastructure.Account
{
    [Export(typeof(IBalanceSyncService))]
    public class BalanceSyncService : IBalanceSyncService, IDisposable
    {
        private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

        public BalanceSyncService(ITradingAccountInfoRepository tradingAccountInfoRepository,
            ICurrentTraderAccountProvider currentTraderAccountProvider)
        {
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            _currentTraderAccountProvider = currentTraderAccountProvider;
            _tradingAccountInfoRepository.TradingAccountInfo.Updated += UpdateBalance;
        }

        /// <summary>
        /// The balance is copied only when the repository's login matches the current trader
        /// account's TraderLogin. If there is no current account, the left side is null, and the
        /// null-conditional call then does nothing.
        /// </summary>
        private void UpdateBalance()
        {
            if (_currentTraderAccountProvider.CurrentTraderAccount?.TraderLogin == _tradingAccountInfoRepository.TradingAccountInfo.Login)
            {
                // The balance version is passed along with the balance, and UpdateBalanceIfNeeded
                // decides from the pair whether to apply it.
                _currentTraderAccountProvider.CurrentTraderAccount?.UpdateBalanceIfNeeded(_tradingAccountInfoRepository.TradingAccountInfo.Balance, _tradingAccountInfoRepository.TradingAccountInfo.BalanceVersion);
            }
        }

        public void Dispose()
        {
            _tradingAccountInfoRepository.TradingAccountInfo.Updated -= UpdateBalance;
        }
    }
}
