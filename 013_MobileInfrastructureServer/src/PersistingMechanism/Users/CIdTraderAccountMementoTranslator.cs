/*
 * Converts between the stored memento and the domain trader account in both directions; the
 * argument type picks the Translate overload. Loading passes values to the CIdTraderAccount
 * constructor in that constructor's positional order, which is not the memento's property order. A
 * new field therefore has to go in the right position there, in the object initializer, in the
 * memento and in its map.
 */
using Core.Container;
using Mobile.Domain.CId.Account;

namespace Mobile.Infrastructure.Server.PersistingMechanism.Users
{
	/// <summary>
	/// Copies every field of a trader account into its stored form and back.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(ICIdTraderAccountMementoTranslator))]
	public sealed class CIdTraderAccountMementoTranslator : ICIdTraderAccountMementoTranslator
	{
		public ICIdTraderAccount Translate(CIdTraderAccountMemento memento)
		{
			// Arguments are positional and many neighbours share a type (strings, bools,
			// DateTimes), so swapping two of them, such as IsSwapFree and IsLimitedRisk, still
			// compiles. A null memento throws NullReferenceException at the first member access.
			return new CIdTraderAccount(
				memento.CtidTraderAccountId,
				memento.TraderLogin,
				memento.AccountName,
				memento.PlantId,
				memento.Environment,
				memento.Balance,
				memento.IsOnline,
				memento.BrokerName,
				memento.BrokerTitle,
				memento.DepositCurrency,
				(uint)memento.DepositCurrencyDigits,
				memento.Leverage,
				memento.IsLive,
				memento.TraderRegistrationTimestamp,
				memento.AccountType,
				memento.AccountStatus,
				memento.AccountAccessRights,
				memento.IsSwapFree,
				memento.IsLimitedRisk,
				memento.ParentAccountId,
				memento.TraderId,
				memento.IsGroupEnabled,
				memento.IsFollowingEnabledInGroup,
				memento.IsHidden,
				memento.IsFakeSpreadBetting,
				memento.SharedWith,
				memento.OwnerNicknameOrEmail,
				memento.TemporaryUnavailable,
				memento.IsOAuthBroker,
				memento.UtcCreateTimestamp,
				memento.TraderToken,
				memento.AccountLifetimeType);
		}

		/// <summary>
		/// Builds a fresh memento on each call and keeps no state between calls; a null account
		/// throws NullReferenceException at the first property read.
		/// </summary>
		public CIdTraderAccountMemento Translate(ICIdTraderAccount account)
		{
			return new CIdTraderAccountMemento
			{
				CtidTraderAccountId = account.CtidTraderAccountId,
				TraderLogin = account.TraderLogin,
				AccountName = account.AccountName,
				PlantId = account.PlantId,
				Environment = account.Environment,
				IsLimitedRisk = account.IsLimitedRisk,
				IsHidden = account.IsHidden,
				Balance = account.Balance,
				IsOnline = account.IsOnline,
				BrokerName = account.BrokerName,
				BrokerTitle = account.BrokerTitle,
				DepositCurrency = account.DepositCurrency,
				DepositCurrencyDigits = account.DepositCurrencyDigits,
				Leverage = account.Leverage,
				IsLive = account.IsLive,
				TraderRegistrationTimestamp = account.TraderRegistrationTimestamp,
				UtcCreateTimestamp = account.UtcCreateTimestamp,
				AccountType = account.AccountType,
				AccountStatus = account.AccountStatus,
				AccountAccessRights = account.AccountAccessRights,
				IsSwapFree = account.IsSwapFree,
				ParentAccountId = account.ParentAccountId,
				TraderId = account.TraderId,
				IsGroupEnabled = account.IsGroupEnabled,
				IsFollowingEnabledInGroup = account.IsFollowingEnabledInGroup,
				IsFakeSpreadBetting = account.IsFakeSpreadBetting,
				SharedWith = account.SharedWith,
				OwnerNicknameOrEmail = account.OwnerNicknameOrEmail,
				TemporaryUnavailable = account.TemporaryUnavailable,
				IsOAuthBroker = account.IsOAuthBroker,
				TraderToken = account.TraderToken,
				AccountLifetimeType = account.AccountLifetimeType
			};
		}
	}
}
