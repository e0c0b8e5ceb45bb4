using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;
using Mobile.Infrastructure.Server.PersistingMechanism.Users;

namespace Mobile.Infrastructure.Persistence.Mementoes;

/// <summary>
/// The user's trading accounts as last received from the account server, so they are known
/// before the server answers again.
/// </summary>
public class CidTraderAccountsMemento : IRootMemento
{
	public List<CIdTraderAccountMemento> Accounts { get; set; } = new();
}

public class CidTraderAccountsMementoMap : ClassMap<CidTraderAccountsMemento>
{
	public CidTraderAccountsMementoMap()
	{
		MapAsCollection(nameof(CidTraderAccountsMemento.Accounts), memento => memento.Accounts, (memento, value) => memento.Accounts = value);
	}
}
