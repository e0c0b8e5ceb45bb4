/*
 * PerCtidMementoBase specialised for InvitedTradersCountMemento, with nothing added.
 */
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Invite;

public class InvitedTradersCountPerCtIdMemento : PerCtidMementoBase<InvitedTradersCountMemento>
{
    public InvitedTradersCountPerCtIdMemento()
    {
    }
}
