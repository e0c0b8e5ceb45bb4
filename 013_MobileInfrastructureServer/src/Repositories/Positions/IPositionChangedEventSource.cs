/*
 * Raises position changed events with a string and a proto event of a constrained type, with
 * Start, Suspend and Reset to control the source; disposable.
 */
using System;
using Core.Protobuf;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Repositories.Positions
{
    public interface IPositionChangedEventSource<TProtoEvent>
        : IDisposable where TProtoEvent : IProtoPositionChangedEvent
    {
        void Start();
        void Suspend();
        void Reset();

        event Action<string, TProtoEvent> PositionChanged;
    }
}
