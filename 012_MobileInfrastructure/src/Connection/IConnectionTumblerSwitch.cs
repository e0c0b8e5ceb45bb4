/*
 * Declares TurnOn with no arguments and TurnOff, which requires a DisconnectReason.
 */
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Connection
{
    public interface IConnectionTumblerSwitch
    { 
        void TurnOn();
        void TurnOff(DisconnectReason disconnectReason);
    }
}
