/*
 * Read-mostly view of one trading account linked to a user identity. Its update methods refresh
 * the held values, and the Updated event lets listeners hear of changes.
 */
using Mobile.Domain.Account;

namespace Mobile.Domain.CId.Account;

public interface ICIdTraderAccount
{
	long CtidTraderAccountId { get; }

	long TraderLogin { get; }

	string AccountName { get; }

	string PlantId { get; }

	string Environment { get; }

	bool IsLimitedRisk { get; }

	bool IsHidden { get; }

	/// <summary>
	/// Nullable, so an unknown balance stays distinct from a zero balance; UpdateBalance accepts
	/// null as well.
	/// </summary>
	decimal? Balance { get; }

	bool IsOnline { get; }

	string BrokerName { get; }
	string BrokerTitle { get; }

	string DepositCurrency { get; }

	int DepositCurrencyDigits { get; }

	int Leverage { get; }

	bool IsLive { get; }

	DateTime TraderRegistrationTimestamp { get; }

	DateTime UtcCreateTimestamp { get; }

	AccountType AccountType { get; }

	AccountStatus AccountStatus { get; }

	AccountAccessRights AccountAccessRights { get; }

	bool IsSwapFree { get; }

	long? ParentAccountId { get; }

	long? TraderId { get; }

	bool IsGroupEnabled { get; }

	bool IsFollowingEnabledInGroup { get; }

	bool IsFakeSpreadBetting { get; }

	string SharedWith { get; }

	string OwnerNicknameOrEmail { get; }

	bool TemporaryUnavailable { get; }

	bool IsOAuthBroker { get; }

	string TraderToken { get; }

    AccountLifetimeType? AccountLifetimeType { get; }

	#region Update functions

	void UpdateBalance(decimal? balance);

	/// <summary>
	/// Takes its values from another account instance, with a flag that concerns the trader token.
	/// </summary>
	void UpdateFrom(ICIdTraderAccount other, bool persistTraderToken);

	/// <summary>
	/// Unlike UpdateBalance, this takes a non-null balance paired with a version number, so the
	/// implementation can weigh the version before applying it.
	/// </summary>
	void UpdateBalanceIfNeeded(decimal balance, long balanceVersion);

	#endregion

	event Action Updated;
}
