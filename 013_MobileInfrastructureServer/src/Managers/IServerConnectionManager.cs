/*
 * Server connection manager combining status, current trader account and communicator roles, with
 * disconnect by reason and restart.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.User;

namespace Mobile.Infrastructure.Server.Managers;

public interface IServerConnectionManager: IServerConnectionStatusProvider, ICurrentTraderAccountProvider, IServerCommunicator
{
    void Disconnect( DisconnectReason disconnectReason );

    void Restart();
}
