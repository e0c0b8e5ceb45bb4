/*
 * Decides whether an execution event may update order state: events of type OrderUpgraded return
 * false and every other execution type returns true.
 */
using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Connection.Translators;

namespace Mobile.Infrastructure.Server.Orders
{
    [Export(typeof(IExecutionEventValidator))]
    public class ExecutionEventValidator : IExecutionEventValidator
    {
        public bool CanUpdateFrom(ProtoExecutionEvent protoExecutionEvent)
        {
            return protoExecutionEvent.ExecutionType != ProtoExecutionType.OrderUpgraded;
        }
    }
}
