/*
 * Keeps a mutable, observable snapshot of one trading account whose identity, CtidTraderAccountId,
 * is fixed at construction. The constructor taking a non-nullable lifetime type only casts it and
 * forwards to the main constructor, which fills every property. Three methods change the state
 * afterwards: UpdateFrom copies all fields from another object for the same account, UpdateBalance
 * replaces only the balance, and UpdateBalanceIfNeeded replaces it only for a newer version
 * number. Each of them raises Updated when it applies a change, and UpdateFrom raises it even when
 * nothing differs.
 */
using System;
using Mobile.Domain.Account;
using Core.Tools.Extensions;

namespace Mobile.Domain.CId.Account
{
    /// <summary>
    /// Shows the account in the debugger as login and broker name, for example 12345-SomeBroker.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{TraderLogin}-{BrokerName}")]
    public class CIdTraderAccount : ICIdTraderAccount
    {
        /// <summary>
        /// Highest balance version accepted by UpdateBalanceIfNeeded, starting at 0. Only that
        /// method moves it, so UpdateFrom and UpdateBalance can change Balance without changing it,
        /// and a later versioned update still has to beat the last accepted version.
        /// </summary>
        private long _balanceVersion;

        /// <summary>
        /// The form the account-server translator uses: parameters named after the message's
        /// fields.
        /// </summary>
        public CIdTraderAccount(long ctidTraderAccountId, long traderLogin, string accountName, string plantId, string environment,
            decimal? balance, bool isOnline, string brokerName, string brokerTitle, string depositCurrency, uint depositCurrencyDigits,
            int leverage, bool isLive, DateTime traderRegistrationTimestamp, AccountType traderAccountType, AccountStatus accountStatus,
            AccountAccessRights accessRights, bool swapFree, bool limitedRisk, long? subAccountOf, long? traderId, bool groupEnabled,
            bool isFollowingEnabledInGroup, bool isHidden, bool isFakeSpreadBetting, string sharedWith, string ownerNickname,
            bool temporaryUnavailable, bool oauthBroker, DateTime utcCreateTimestamp, string traderToken, AccountLifetimeType lifetimeType)
            : this(ctidTraderAccountId, traderLogin, accountName, plantId, environment, balance, isOnline, brokerName, brokerTitle,
                depositCurrency, depositCurrencyDigits, leverage, isLive, traderRegistrationTimestamp, traderAccountType, accountStatus,
                accessRights, swapFree, limitedRisk, subAccountOf, traderId, groupEnabled, isFollowingEnabledInGroup, isHidden,
                isFakeSpreadBetting, sharedWith, ownerNickname, temporaryUnavailable, oauthBroker, utcCreateTimestamp, traderToken,
                (AccountLifetimeType?)lifetimeType)
        {
        }

        /// <summary>
        /// Main constructor; accountLifetimeType is nullable here, so a caller without a lifetime
        /// type can pass null, and it ends up in AccountLifetimeType unchanged.
        /// </summary>
        public CIdTraderAccount(
            long ctidTraderAccountId,
            long traderLogin, 
            string accountName, 
            string plantId, 
            string environment, 
            decimal? balance,  
            bool isOnline, 
            string brokerName,
            string brokerTitle,
            string depositCurrency,
            uint depositCurrencyDigits,
            int leverage,
            bool isLive,
            DateTime traderRegistrationTimestamp,
            AccountType accountType,
            AccountStatus accountStatus,
            AccountAccessRights accountAccessRights,
            bool isSwapFree, 
            bool isLimitedRisk,
            long? parentAccountId,
            long? traderId,
            bool isGroupEnabled,
            bool isFollowingEnabledInGroup,
            bool isHidden,
            bool isFakeSpreadBetting,
            string sharedWith,
            string ownerNicknameOrEmail,
            bool temporaryUnavailable,
            bool isOAuthBroker,
            DateTime utcCreateTimestamp,
            string traderToken,
            AccountLifetimeType? accountLifetimeType)
        {
            TraderRegistrationTimestamp = traderRegistrationTimestamp;
            AccountType = accountType;
            AccountStatus = accountStatus;
            AccountAccessRights = accountAccessRights;
            IsLive = isLive;
            Leverage = leverage;
            DepositCurrency = depositCurrency;
            // The checked cast turns an out-of-range value into an OverflowException rather than a
            // negative digit count: 2 becomes 2, while 3000000000 exceeds int.MaxValue and throws,
            // so the account is never built.
            DepositCurrencyDigits = checked((int)depositCurrencyDigits);
            BrokerTitle = brokerTitle;
            BrokerName = brokerName;
            IsOnline = isOnline;
            Balance = balance;
            // No versioned balance has been seen yet, so the first UpdateBalanceIfNeeded call
            // needs a version of at least 1 to be applied.
            _balanceVersion = 0;
            PlantId = plantId;
            Environment = environment;
            TraderLogin = traderLogin;
            AccountName = accountName;
            CtidTraderAccountId = ctidTraderAccountId;
            IsSwapFree = isSwapFree;
            IsLimitedRisk = isLimitedRisk;
            ParentAccountId = parentAccountId;
            TraderId = traderId;
            IsGroupEnabled = isGroupEnabled;
            IsFollowingEnabledInGroup = isFollowingEnabledInGroup;
            IsHidden = isHidden;
            IsFakeSpreadBetting = isFakeSpreadBetting;
            SharedWith = sharedWith;
            OwnerNicknameOrEmail = ownerNicknameOrEmail;
            TemporaryUnavailable = temporaryUnavailable;
            IsOAuthBroker = isOAuthBroker;
            UtcCreateTimestamp = utcCreateTimestamp;
            TraderToken = traderToken;
            AccountLifetimeType = accountLifetimeType;
        }

        /// <summary>
        /// The only property with no setter; UpdateFrom compares it to reject data from a different
        /// account.
        /// </summary>
        public long CtidTraderAccountId { get; }

        public long TraderLogin { get; private set; }

        public string AccountName { get; private set; }

        public string PlantId { get; private set; }

        public string Environment { get; private set; }

        public bool IsLimitedRisk { get; private set; }

        public bool IsHidden { get; private set; }

        public decimal? Balance { get; private set; }

        public bool IsOnline { get; private set; }

        public string BrokerName { get; private set; }

        public string BrokerTitle { get; private set; }

        public string DepositCurrency { get; private set; }

        public int DepositCurrencyDigits { get; private set; }

        public int Leverage { get; private set; }

        public bool IsLive { get; private set; }

        public DateTime TraderRegistrationTimestamp { get; private set; }

        public DateTime UtcCreateTimestamp { get; private set; }

        public AccountType AccountType { get; private set; }

        public AccountStatus AccountStatus { get; private set; }

        public AccountAccessRights AccountAccessRights { get; private set; }

        public bool IsSwapFree { get; private set; }

        public long? ParentAccountId { get; private set; }

        public long? TraderId { get; private set; }

        public bool IsGroupEnabled { get; private set; }

        public bool IsFollowingEnabledInGroup { get; private set; }

        public bool IsFakeSpreadBetting { get; private set; }

        public string SharedWith { get; private set; }

        public string OwnerNicknameOrEmail { get; private set; }

        public bool TemporaryUnavailable { get; private set; }

        public bool IsOAuthBroker { get; private set; }

        public string TraderToken { get; private set; }

        public AccountLifetimeType? AccountLifetimeType { get; private set; }

        /// <summary>
        /// Raised through the Raise extension after UpdateFrom, after a balance change in
        /// UpdateBalance, and after an accepted version in UpdateBalanceIfNeeded.
        /// </summary>
        public event Action Updated;

        /// <summary>
        /// Overwrites every settable property with the other account's values, and TraderToken only
        /// when persistTraderToken is false; the other account must have the same
        /// CtidTraderAccountId.
        /// </summary>
        public void UpdateFrom(ICIdTraderAccount otherAccount, bool persistTraderToken)
        {
            // Identity guard: a mismatch throws before any property is touched, so the object is
            // never left half-copied.
            if (CtidTraderAccountId != otherAccount.CtidTraderAccountId)
            {
                throw new InvalidOperationException("Cannot update from a different account");
            }
            
            TraderLogin = otherAccount.TraderLogin;
            AccountName = otherAccount.AccountName;
            PlantId = otherAccount.PlantId;
            Environment = otherAccount.Environment;
            IsLimitedRisk = otherAccount.IsLimitedRisk;
            IsHidden = otherAccount.IsHidden;
            Balance = otherAccount.Balance;
            IsOnline = otherAccount.IsOnline;
            BrokerName = otherAccount.BrokerName;
            BrokerTitle = otherAccount.BrokerTitle;
            DepositCurrency = otherAccount.DepositCurrency;
            DepositCurrencyDigits = otherAccount.DepositCurrencyDigits;
            Leverage = otherAccount.Leverage;            
            IsLive = otherAccount.IsLive;
            TraderRegistrationTimestamp = otherAccount.TraderRegistrationTimestamp;
            UtcCreateTimestamp = otherAccount.UtcCreateTimestamp;
            AccountType = otherAccount.AccountType;
            AccountStatus = otherAccount.AccountStatus;
            AccountAccessRights = otherAccount.AccountAccessRights;        
            IsSwapFree = otherAccount.IsSwapFree;
            ParentAccountId = otherAccount.ParentAccountId;
            TraderId = otherAccount.TraderId;
            IsGroupEnabled = otherAccount.IsGroupEnabled;
            IsFollowingEnabledInGroup = otherAccount.IsFollowingEnabledInGroup;
            IsFakeSpreadBetting = otherAccount.IsFakeSpreadBetting;
            SharedWith = otherAccount.SharedWith;
            OwnerNicknameOrEmail = otherAccount.OwnerNicknameOrEmail;
            TemporaryUnavailable = otherAccount.TemporaryUnavailable;
            IsOAuthBroker = otherAccount.IsOAuthBroker;
            AccountLifetimeType = otherAccount.AccountLifetimeType;
            // With persistTraderToken true, the current token is kept; with false, the other
            // account's token is taken even if it is null.
            if (!persistTraderToken)
            {
                TraderToken = otherAccount.TraderToken;
            }

            // Raised without checking whether any value actually differed.
            Updated.Raise();
        }

        /// <summary>
        /// Ignores a value equal to the current one, so listeners hear only real changes; null
        /// equals null, and null against any number counts as a change.
        /// </summary>
        public void UpdateBalance(decimal? balance)
        {
            // Decimal equality ignores scale, so 1.0m equals 1.00m, and the stored value keeps its
            // old scale with no event.
            if (Balance == balance)
            {
                return;
            }
            
            Balance = balance;
            Updated.Raise();
        }

        /// <summary>
        /// Applies a balance only when its version is strictly greater than the last accepted one,
        /// so late or repeated messages cannot roll the balance back. With _balanceVersion at 5,
        /// version 5 or 4 is dropped and version 6 is stored. Unlike UpdateBalance, an accepted
        /// version raises Updated even when the balance is the same, and the balance parameter
        /// cannot be null.
        /// </summary>
        public void UpdateBalanceIfNeeded(decimal balance, long balanceVersion)
        {
            if (balanceVersion <= _balanceVersion)
            {
                return;
            }

            _balanceVersion = balanceVersion;
            Balance = balance;
            Updated.Raise();
        }
    }
}
