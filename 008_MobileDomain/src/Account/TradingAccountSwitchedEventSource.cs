using System;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.Domain.Account
{
    /// <summary>
    /// Watches the trading account info repository: each time it becomes ready the account's login
    /// (with its broker) is compared with the one seen last, and AccountSwitched is raised when they differ. The
    /// first account of the session counts as a switch from none.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ITradingAccountSwitchedEventSource))]
    public sealed class TradingAccountSwitchedEventSource : ITradingAccountSwitchedEventSource, IDisposable
    {
        private readonly object _sync = new object();
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
        private string _lastAccountKey;

        public TradingAccountSwitchedEventSource(ITradingAccountInfoRepository tradingAccountInfoRepository)
        {
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            _tradingAccountInfoRepository.Ready += OnTradingAccountInfoReady;

            if (_tradingAccountInfoRepository.IsReady)
                _lastAccountKey = GetAccountKey(_tradingAccountInfoRepository.TradingAccountInfo);
        }

        public event Action AccountSwitched;

        private void OnTradingAccountInfoReady()
        {
            var accountKey = GetAccountKey(_tradingAccountInfoRepository.TradingAccountInfo);

            lock (_sync)
            {
                if (_lastAccountKey == accountKey)
                    return;

                _lastAccountKey = accountKey;
            }

            AccountSwitched.Raise();
        }

        /// <summary>
        /// Logins are unique within a broker only, so the broker name is part of the key.
        /// </summary>
        private static string GetAccountKey(ITradingAccountInfo tradingAccountInfo)
        {
            return tradingAccountInfo == null ? null : tradingAccountInfo.BrokerName + "/" + tradingAccountInfo.Login;
        }

        public void Dispose()
        {
            _tradingAccountInfoRepository.Ready -= OnTradingAccountInfoReady;
        }
    }
}
