/*
 * Mapper configuration for InvitedTradersCountMemento that gives each count property a getter and
 * a setter, so the mapper can read and restore both.
 */
using Core.Mapper.Configuration;

namespace Mobile.Domain.Invite;

public class InvitedTradersCountMementoMap : ClassMap<InvitedTradersCountMemento>
{
    public InvitedTradersCountMementoMap()
    {
        Map(x => x.ServerInvitedTradersCount,
            (t, value) => t.ServerInvitedTradersCount = value);
        
        Map(x => x.LocalInvitedTradersCount,
            (t, value) => t.LocalInvitedTradersCount = value);
    }
}
