/*
 * Reply handling for pending order creation commands, which finish on a single matched reply. Only
 * an execution event of the type named by the subclass completes the command; anything else
 * becomes a trade error.
 */
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Trading.Create
{
    public abstract class PendingOrderCommandBase : TradeCommandBase
    {
        protected PendingOrderCommandBase(ISymbol symbol, ICommunicator communicator)
            : base(symbol, communicator)
        {
        }

        protected abstract ProtoExecutionType ExpectedExecutionTypeForInvokeDone { get; }

        protected override void OnMatchedByCmdIdResponse(object response)
        {
            ProtoExecutionEvent executionEvent = response as ProtoExecutionEvent;
            if (executionEvent == null)
            {
                var tradeRequestErrorResponse = response as ProtoOrderErrorEvent;
                // Replies that are neither execution events nor error events report a trade error
                // with a null code.
                InvokeTradeError(tradeRequestErrorResponse?.ErrorCode);
            }
            else if (executionEvent.ExecutionType != ExpectedExecutionTypeForInvokeDone)
            {
                InvokeTradeError(executionEvent.ErrorCode);
            }
            else
            {
                // The hook runs before InvokeDone, so subclass state is in place by the time
                // completion is signalled.
                PrepareToDoneInvoke(executionEvent);
                InvokeDone(executionEvent);
            }
        }

        protected virtual void PrepareToDoneInvoke(ProtoExecutionEvent executionEvent)
        {
        }
    }
}
