/*
 * Decides whether a protobuf execution event may drive an update.
 */
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Orders;

public interface IExecutionEventValidator
{
    bool CanUpdateFrom( ProtoExecutionEvent protoExecutionEvent );
}
