/*
 * Asks the trading server for its clock through the shared server communicator and turns the reply
 * into a DateTime; readiness and its change events are the communicator's own, passed straight
 * through.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Time;

namespace Mobile.Infrastructure.Server.Time;

/// <summary>
/// Asks the trading server for its clock; ready while the trading connection is. A failed request gives no time.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IServerTimeRequester))]
public sealed class ServerTimeRequester : IServerTimeRequester
{
    private readonly IServerCommunicator _serverCommunicator;

    public ServerTimeRequester(IServerCommunicator serverCommunicator)
    {
        _serverCommunicator = serverCommunicator;
    }

    public bool IsReady => _serverCommunicator.IsReady;

    /// <summary>
    /// Handlers are attached to the communicator itself, so removing one needs the same delegate
    /// that was added here.
    /// </summary>
    public event Action? IsReadyChanged
    {
        add => _serverCommunicator.IsReadyChanged += value;
        remove => _serverCommunicator.IsReadyChanged -= value;
    }

    public IEvent<IIsReadyChangedListener> IsReadyChangedEvent => _serverCommunicator.IsReadyChangedEvent;

    public async Task<DateTime?> SendRequestAsync(IPublicCancellationToken publicCancellationToken)
    {
        var result = await _serverCommunicator.SendRequestAsTask<ProtoServerTimeRes>(new ProtoServerTimeReq(), publicCancellationToken);
        // Any unsucceeded result, whatever its cause, gives null instead of throwing; the
        // timestamp is read through GetDateTimeFromMilliseconds.
        return result.Succeed ? result.Response.Timestamp.GetDateTimeFromMilliseconds() : null;
    }
}
