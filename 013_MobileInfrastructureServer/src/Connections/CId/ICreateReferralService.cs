/*
 * Sends a referral request over a CId connection and reports pending data.
 */
using Mobile.Domain.CId;

namespace Mobile.Infrastructure.Server.Connections.CId;

public interface ICreateReferralService
{
    public bool HasPendingData { get; }

    Task SendRequest( ICIdConnection connection );
}
