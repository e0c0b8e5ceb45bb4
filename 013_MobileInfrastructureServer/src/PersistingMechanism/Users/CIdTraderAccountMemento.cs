/*
 * A plain property bag with no explicit constructor, so it has the default parameterless one and
 * every member can be set one at a time. Value-type members that may be absent are nullable:
 * balance, parent account id, trader id and lifetime type. Every other member keeps its type's
 * default until set.
 */
using System;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Account;

namespace Mobile.Infrastructure.Server.PersistingMechanism.Users
{
	/// <summary>
	/// Stored copy of one cTrader ID trader account; ICIdTraderAccountMementoTranslator converts it
	/// to and from the domain account.
	/// </summary>
	public class CIdTraderAccountMemento
	{
		public long CtidTraderAccountId { get; set; }
		public long TraderLogin { get; set; }
		public string AccountName { get; set; }
		public string PlantId { get; set; }
		public string Environment { get; set; }
		public bool IsLimitedRisk { get; set; }
		public bool IsHidden { get; set; }
		public decimal? Balance { get; set; }
		public bool IsOnline { get; set; }
		public string BrokerName { get; set; }
		public string BrokerTitle { get; set; }
		public string DepositCurrency { get; set; }
		/// <summary>
		/// Kept as int, while the domain account constructor takes uint; the translator casts when
		/// loading.
		/// </summary>
		public int DepositCurrencyDigits { get; set; }
		public int Leverage { get; set; }
		public bool IsLive { get; set; }
		/// <summary>
		/// Only UtcCreateTimestamp has Utc in its name; the translator copies both timestamps with
		/// no time-zone conversion.
		/// </summary>
		public DateTime TraderRegistrationTimestamp { get; set; }
		public DateTime UtcCreateTimestamp { get; set; }
		public AccountType AccountType { get; set; }
		public AccountStatus AccountStatus { get; set; }
		public AccountAccessRights AccountAccessRights { get; set; }
		public bool IsSwapFree { get; set; }
		public long? ParentAccountId { get; set; }
		public long? TraderId { get; set; }
		public bool IsGroupEnabled { get; set; }
		public bool IsFollowingEnabledInGroup { get; set; }
		public bool IsFakeSpreadBetting { get; set; }
		public string SharedWith { get; set; }
		public string OwnerNicknameOrEmail { get; set; }
		public bool TemporaryUnavailable { get; set; }
		public bool IsOAuthBroker { get; set; }
		public string TraderToken { get; set; }
		public AccountLifetimeType? AccountLifetimeType { get; set; }
	}
}
