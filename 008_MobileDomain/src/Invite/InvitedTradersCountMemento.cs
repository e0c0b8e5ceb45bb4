/*
 * Holder for two invited-trader counts, one from the server and one local.
 */
namespace Mobile.Domain.Invite;

public class InvitedTradersCountMemento
{
    public int ServerInvitedTradersCount { get; set; }
    public int LocalInvitedTradersCount { get; set; }
}
