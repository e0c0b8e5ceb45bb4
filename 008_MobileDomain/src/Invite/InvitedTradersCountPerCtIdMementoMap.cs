/*
 * Mapper for InvitedTradersCountPerCtIdMemento that reuses PerCtidMementoBaseMap with its item
 * type.
 */
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Invite;

public class InvitedTradersCountPerCtIdMementoMap : PerCtidMementoBaseMap<InvitedTradersCountPerCtIdMemento, 
    InvitedTradersCountMemento>
{
    public InvitedTradersCountPerCtIdMementoMap()
    {
    }
}
