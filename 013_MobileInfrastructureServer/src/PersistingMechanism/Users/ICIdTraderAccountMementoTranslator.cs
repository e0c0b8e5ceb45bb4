/*
 * Translates CId trader accounts both ways between the domain interface and its persisted memento.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.Infrastructure.Server.PersistingMechanism.Users;

public interface ICIdTraderAccountMementoTranslator
{
    ICIdTraderAccount Translate( CIdTraderAccountMemento memento );
    CIdTraderAccountMemento Translate( ICIdTraderAccount account );
}
