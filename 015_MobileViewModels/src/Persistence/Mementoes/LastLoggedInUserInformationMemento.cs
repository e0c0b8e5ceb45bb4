/*
 * Holds the details of the last logged-in account as nullable properties and tells the mapper how
 * to store each of them. Each of the thirteen properties is registered under its own property
 * name. The enum-typed ones go through MapNullableIntEnum, while the strings, the long login and
 * the flags use plain Map. Unlike several sibling mementos, the class does not implement
 * IRootMemento; it serves as the element type of LastLoggedInUserInformationPerCtidMemento.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Account;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Persistence.Mementoes
{
	public class LastLoggedInUserInformationMemento
	{
		/// <summary>
		/// EnvironmentType is an enum and Environment is a separate string, and each is mapped on
		/// its own, so setting one never fills the other.
		/// </summary>
		public EnvironmentType? EnvironmentType { get; set; }

		public string? AccountName { get; set; }

		public long? Login { get; set; }

		public string? DepositAssetClassName { get; set; }

		public bool? IsSwapFree { get; set; }

		public AccountType? AccountType { get; set; }

		public bool? IsLimittedRisk { get; set; }

		public AccountSharingStatus? SharingStatus { get; set; }

		public string? BrokerName { get; set; }

		public string? BrokerTitle { get; set; }

		public string? PlantId { get; set; }

		public string? Environment { get; set; }

		public AccountLifetimeType? AccountLifetimeType { get; set; }
	}

	/// <summary>
	/// Registrations do not follow declaration order, and each one is keyed by nameof, so renaming
	/// a property also changes the name it is registered under.
	/// </summary>
	public class LastLoggedInUserInformationMementoMap : ClassMap<LastLoggedInUserInformationMemento>
	{
		public LastLoggedInUserInformationMementoMap()
		{
			Map(nameof(LastLoggedInUserInformationMemento.AccountName), x => x.AccountName, (x, value) => x.AccountName = value);
			Map(nameof(LastLoggedInUserInformationMemento.Login), x => x.Login, (x, value) => x.Login = value);
			Map(nameof(LastLoggedInUserInformationMemento.IsSwapFree), x => x.IsSwapFree, (x, value) => x.IsSwapFree = value);

			// Enum-typed values use MapNullableIntEnum instead of Map, the same pattern followed
			// for AccountType, SharingStatus and AccountLifetimeType.
			MapNullableIntEnum(nameof(LastLoggedInUserInformationMemento.EnvironmentType), 
				x => x.EnvironmentType, 
				(x, value) => x.EnvironmentType = value);
			
			Map(nameof(LastLoggedInUserInformationMemento.DepositAssetClassName), 
				x => x.DepositAssetClassName, 
				(x, value) => x.DepositAssetClassName = value);

			MapNullableIntEnum(nameof(LastLoggedInUserInformationMemento.AccountType),
				x => x.AccountType,
				(memento, type) => memento.AccountType = type);

			Map(nameof(LastLoggedInUserInformationMemento.IsLimittedRisk), 
				memento => memento.IsLimittedRisk, 
				(memento, b) => memento.IsLimittedRisk = b);
			
			MapNullableIntEnum(nameof(LastLoggedInUserInformationMemento.SharingStatus),
				x => x.SharingStatus,
				(memento, status) => memento.SharingStatus = status);

			Map(nameof(LastLoggedInUserInformationMemento.BrokerName),
				memento => memento.BrokerName,
				(memento, value) => memento.BrokerName = value);
			
			Map(nameof(LastLoggedInUserInformationMemento.BrokerTitle),
				memento => memento.BrokerTitle,
				(memento, value) => memento.BrokerTitle = value);
			
			Map(nameof(LastLoggedInUserInformationMemento.Environment),
				memento => memento.Environment,
				(memento, value) => memento.Environment = value);
			
			Map(nameof(LastLoggedInUserInformationMemento.PlantId),
				memento => memento.PlantId,
				(memento, value) => memento.PlantId = value);
			
			MapNullableIntEnum(nameof(LastLoggedInUserInformationMemento.AccountLifetimeType),
				x => x.AccountLifetimeType,
				(memento, value) => memento.AccountLifetimeType = value);
		}
	}
}
