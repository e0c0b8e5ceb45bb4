/*
 * Registers the supervisor for the connection named "CIdAndCServerConnection" as
 * IConnectionSupervisor. All switching logic comes from ConnectionSupervisorBase, driven by the
 * injected allowance service and tumbler switch.
 */
using Core.Container;
using Mobile.Infrastructure.Connection.Trade;
using Mobile.Infrastructure.Server.Connections;

namespace Mobile.Infrastructure.Connection {
    [Export(typeof(IConnectionSupervisor))]
    public class ConnectionSupervisor : ConnectionSupervisorBase, IConnectionSupervisor  {
        
        public ConnectionSupervisor(IConnectionTumblerSwitch connectionTumblerSwitch, IConnectionAllowanceService connectionAllowanceService) : base("CIdAndCServerConnection", connectionTumblerSwitch, connectionAllowanceService) {
        }
    }
}
