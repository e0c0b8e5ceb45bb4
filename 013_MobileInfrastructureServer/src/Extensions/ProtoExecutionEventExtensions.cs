/*
 * Treats an execution event as a position close when its deal has close-position detail; a missing
 * deal gives false.
 */
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Extensions;

public static class ProtoExecutionEventExtensions
{
    public static bool IsClosePositionEvent(this ProtoExecutionEvent protoExecutionEvent)
    {
        return protoExecutionEvent.Deal?.ClosePositionDetail != null;
    }
}
