/*
 * Reconnects, or disconnects when needed, each given a disconnect reason, and exposes a
 * Reconnected event.
 */
using Mobile.Domain.Connection;
using System;

namespace Mobile.Infrastructure.Server.Reconnect;

public interface IReconnectionService
{
    void Reconnect( DisconnectReason disconnectReason );
    void DisconnectIfNeeded( DisconnectReason disconnectReason );

    public event Action Reconnected;
}
