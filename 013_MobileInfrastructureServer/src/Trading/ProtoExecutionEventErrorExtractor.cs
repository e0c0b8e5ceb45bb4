/*
 * Chooses an error text for an execution event: the event's own error code if set, else the deal's
 * reject reason, else an empty string.
 */
using Core.Container;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Trading;

[Export(typeof(IProtoExecutionEventErrorExtractor))]
public class ProtoExecutionEventErrorExtractor : IProtoExecutionEventErrorExtractor
{
    public string Extract(ProtoExecutionEvent executionEvent)
    {
        if(executionEvent.ShouldSerializeErrorCode()) return executionEvent.ErrorCode;
        if(executionEvent.Deal is not null && executionEvent.Deal.ShouldSerializeRejectReason()) return executionEvent.Deal.RejectReason;
        return string.Empty;
    }
}
