/*
 * Snapshot of the hub connection for troubleshooting, filled by CIdConnectionStateProvider; user
 * ids are null when no user is known.
 */
using Mobile.Domain.Application;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Connection.Troubleshooting
{
    public class CIdConnectionTroubleshootingState : IServiceState
    {
        public string Name => "Hub Connection";

        public CIdMainConnectionState State { get; set; }
        
        public bool IsLoggedInAutomatically { get; set; }
        
        public long? LastUserId { get; set; }

        public long? CurrentUserId { get; set; }
    }
}
