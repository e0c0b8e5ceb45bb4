/*
 * Tells the mapper how to read and write every member of a stored trader account. Each Map call
 * pairs a key with a getter and a setter lambda over one property. The key comes from nameof, so
 * renaming a memento property also changes the key it is stored under. Values saved under the old
 * key would then no longer match.
 */
using Core.Mapper.Configuration;
using Mobile.Infrastructure.Server.PersistingMechanism.Users;

namespace Mobile.Infrastructure.Server.PersistingMechanism.Mappings
{
	/// <summary>
	/// Every member of a stored trading account, under its property name.
	/// </summary>
	public class CIdTraderAccountMementoMap : ClassMap<CIdTraderAccountMemento>
	{
		/// <summary>
		/// Registers all 32 memento properties once each; every call gives a getter that reads the
		/// value from the object and a setter that writes it back.
		/// </summary>
		public CIdTraderAccountMementoMap()
		{
			Map(nameof(CIdTraderAccountMemento.CtidTraderAccountId), t => t.CtidTraderAccountId, (t, value) => t.CtidTraderAccountId = value);
			Map(nameof(CIdTraderAccountMemento.TraderLogin), t => t.TraderLogin, (t, value) => t.TraderLogin = value);
			Map(nameof(CIdTraderAccountMemento.AccountName), t => t.AccountName, (t, value) => t.AccountName = value);
			Map(nameof(CIdTraderAccountMemento.PlantId), t => t.PlantId, (t, value) => t.PlantId = value);
			Map(nameof(CIdTraderAccountMemento.Environment), t => t.Environment, (t, value) => t.Environment = value);
			Map(nameof(CIdTraderAccountMemento.IsLimitedRisk), t => t.IsLimitedRisk, (t, value) => t.IsLimitedRisk = value);
			Map(nameof(CIdTraderAccountMemento.IsHidden), t => t.IsHidden, (t, value) => t.IsHidden = value);
			// Balance is a nullable decimal, and these lambdas pass null through unchanged rather
			// than turning it into zero.
			Map(nameof(CIdTraderAccountMemento.Balance), t => t.Balance, (t, value) => t.Balance = value);
			Map(nameof(CIdTraderAccountMemento.IsOnline), t => t.IsOnline, (t, value) => t.IsOnline = value);
			Map(nameof(CIdTraderAccountMemento.BrokerName), t => t.BrokerName, (t, value) => t.BrokerName = value);
			Map(nameof(CIdTraderAccountMemento.BrokerTitle), t => t.BrokerTitle, (t, value) => t.BrokerTitle = value);
			Map(nameof(CIdTraderAccountMemento.DepositCurrency), t => t.DepositCurrency, (t, value) => t.DepositCurrency = value);
			// Held as int in the memento; CIdTraderAccountMementoTranslator casts it to uint when
			// it builds the domain account.
			Map(nameof(CIdTraderAccountMemento.DepositCurrencyDigits), t => t.DepositCurrencyDigits, (t, value) => t.DepositCurrencyDigits = value);
			Map(nameof(CIdTraderAccountMemento.Leverage), t => t.Leverage, (t, value) => t.Leverage = value);
			Map(nameof(CIdTraderAccountMemento.IsLive), t => t.IsLive, (t, value) => t.IsLive = value);
			Map(nameof(CIdTraderAccountMemento.TraderRegistrationTimestamp), t => t.TraderRegistrationTimestamp, (t, value) => t.TraderRegistrationTimestamp = value);
			Map(nameof(CIdTraderAccountMemento.UtcCreateTimestamp), t => t.UtcCreateTimestamp, (t, value) => t.UtcCreateTimestamp = value);
			Map(nameof(CIdTraderAccountMemento.AccountType), t => t.AccountType, (t, value) => t.AccountType = value);
			Map(nameof(CIdTraderAccountMemento.AccountStatus), t => t.AccountStatus, (t, value) => t.AccountStatus = value);
			Map(nameof(CIdTraderAccountMemento.AccountAccessRights), t => t.AccountAccessRights, (t, value) => t.AccountAccessRights = value);
			Map(nameof(CIdTraderAccountMemento.IsSwapFree), t => t.IsSwapFree, (t, value) => t.IsSwapFree = value);
			// ParentAccountId and the TraderId below are nullable longs, so a missing id stays
			// null through these lambdas.
			Map(nameof(CIdTraderAccountMemento.ParentAccountId), t => t.ParentAccountId, (t, value) => t.ParentAccountId = value);
			Map(nameof(CIdTraderAccountMemento.TraderId), t => t.TraderId, (t, value) => t.TraderId = value);
			Map(nameof(CIdTraderAccountMemento.IsGroupEnabled), t => t.IsGroupEnabled, (t, value) => t.IsGroupEnabled = value);
			Map(nameof(CIdTraderAccountMemento.IsFollowingEnabledInGroup), t => t.IsFollowingEnabledInGroup, (t, value) => t.IsFollowingEnabledInGroup = value);
			Map(nameof(CIdTraderAccountMemento.IsFakeSpreadBetting), t => t.IsFakeSpreadBetting, (t, value) => t.IsFakeSpreadBetting = value);
			Map(nameof(CIdTraderAccountMemento.SharedWith), t => t.SharedWith, (t, value) => t.SharedWith = value);
			Map(nameof(CIdTraderAccountMemento.OwnerNicknameOrEmail), t => t.OwnerNicknameOrEmail, (t, value) => t.OwnerNicknameOrEmail = value);
			Map(nameof(CIdTraderAccountMemento.TemporaryUnavailable), t => t.TemporaryUnavailable, (t, value) => t.TemporaryUnavailable = value);
			Map(nameof(CIdTraderAccountMemento.IsOAuthBroker), t => t.IsOAuthBroker, (t, value) => t.IsOAuthBroker = value);
			Map(nameof(CIdTraderAccountMemento.TraderToken), t => t.TraderToken, (t, value) => t.TraderToken = value);
			// AccountLifetimeType is a nullable enum, and its lambdas pass null through as is.
			Map(nameof(CIdTraderAccountMemento.AccountLifetimeType), t => t.AccountLifetimeType, (t, value) => t.AccountLifetimeType = value);
		}
	}
}
