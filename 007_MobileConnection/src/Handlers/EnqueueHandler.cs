/*
 * Passes every inbound and outbound message to the next handler on one chain of tasks run by the
 * given scheduler, so messages leave in the order they arrived and off the caller's thread. Both
 * directions share the task chain, the cancellation source and the disconnected flag, and a lock
 * guards them. Once a failure or disconnect message is queued, or a send faults, later ordinary
 * messages are dropped and disposed. Failure messages still pass. A faulted send cancels the sends
 * waiting behind it and pushes a PipelineFailureMessage inbound.
 */
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Channel.Messages;
using Mobile.Connection.Connection.Pipelines;
using Core.Tools.Extensions;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Connection.Handlers;

public sealed class EnqueueHandler : IOutboundHandler, IInboundHandler
{
    private readonly ILogger _logger;
    private readonly TaskScheduler _taskScheduler;
    private bool _isDisconnected;

    private Task _task;
    private readonly object _syncObject = new ();
    private CancellationTokenSource _cancellationTokenSource = new ();

    public EnqueueHandler(TaskScheduler taskScheduler, ILogger logger)
    {
        _taskScheduler = taskScheduler;
        _logger = logger;
    }

    public void HandleInboundStream(IInboundHandlerContext context, IInboundPipelineMessage message)
    {
        lock (_syncObject)
        {
            // Disconnects and pipeline failures still get through after a disconnect, so
            // downstream handlers learn that the pipeline ended.
            var isFailure = message is DisconnectedMessage or PipelineFailureMessage;

            // False means the message was dropped and never scheduled, so it is disposed here
            // because no one else will consume it.
            if (!HandleMessage(context, SendAction, isFailure))
            {
                message.DisposeIfDisposable();
            }

            void SendAction()
            {
                try
                {
                    context.SendInboundStream(message);
                }
                catch (Exception)
                {
                    // This parse runs only to add the payload type to the warning. The inline note
                    // says the first varint is a length, and the second is logged as the type.
                    if (message is ReceivedBytesMessage receivedBytesMessage)
                    {
                        using var stream  = new MemoryStream(receivedBytesMessage.Buffer.Bytes);
                        var protoReader = ProtoBuf.ProtoReader.DirectReadVarintInt32(stream); // this one is len
                        var protoMessageType = ProtoBuf.ProtoReader.DirectReadVarintInt32(stream);

                        _logger.Warn("Exception while handling ReceivedBytesMessage with payload type: " + protoMessageType + "."
                            + "There is a possibility we need to update protobuf");
                    }

                    _logger.Warn($"Exception while handling message: {message.GetType()}");
                    message.DisposeIfDisposable();
                    // Rethrowing faults the task, which fires the OnlyOnFaulted continuation
                    // attached in SendMessage.
                    throw;
                }
            }
        }
    }

    public void HandleOutboundStream(IOutboundHandlerContext context, IOutboundPipelineMessage message)
    {
        lock (_syncObject)
        {
            // On the outbound side only DisconnectMessage counts as a failure message.
            var isDisconnectMessage = message is DisconnectMessage;
            if (!HandleMessage(context, SendAction, isDisconnectMessage))
            {
                message.DisposeIfDisposable();
            }

            void SendAction()
            {
                try
                {
                    context.SendOutboundStream(message);
                }
                catch (Exception)
                {
                    _logger.Warn($"Exception while sending message: {message.GetType()}");
                    message.DisposeIfDisposable();
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// A new source is made only when no task is pending. A source that an earlier fault cancelled
    /// therefore stops cancelling new work once the chain has drained. While a task is still
    /// running, newly queued messages share the current token.
    /// </summary>
    private void RecreateCancellationTokenSourceIfNeeded()
    {
        if (_task is { IsCompleted: false })
        {
            return;
        }

        _cancellationTokenSource.Dispose();
        _cancellationTokenSource = new CancellationTokenSource();
    }

    /// <summary>
    /// Failure messages use CancellationToken.None and drop NotOnCanceled/NotOnFaulted, so they
    /// still run after an earlier send faulted or was cancelled. Ordinary messages are skipped in
    /// those cases.
    /// </summary>
    private bool HandleMessage(IPipelineHandlerContext context, Action sendAction, bool isFailureMessage)
    {
        if (_isDisconnected && !isFailureMessage)
        {
            return false;
        }

        RecreateCancellationTokenSourceIfNeeded();

        var cancellationTokenForThisMessage = isFailureMessage ? CancellationToken.None: _cancellationTokenSource.Token;
        var continuationOptions = isFailureMessage ? TaskContinuationOptions.None : TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.NotOnFaulted;

        SendMessage(context, sendAction, cancellationTokenForThisMessage, continuationOptions);

        // The flag is set only after scheduling, so the failure message itself is still sent.
        _isDisconnected |= isFailureMessage;

        return true;
    }

    /// <summary>
    /// _task always holds the tail of the chain. When the chain is idle a new task starts;
    /// otherwise the send is chained onto the tail, which keeps the order.
    /// </summary>
    private void SendMessage(IPipelineHandlerContext context, Action sendAction, CancellationToken cancellationTokenForThisMessage, TaskContinuationOptions continuationOptions)
    {
        if (_task == null || _task.IsCompleted)
        {
            _task = new Task(sendAction, cancellationTokenForThisMessage);
            _task.Start(_taskScheduler);
        }
        else
        {
            _task = _task.ContinueWith(_ =>
                {
                    sendAction();
                },
                cancellationTokenForThisMessage, continuationOptions, _taskScheduler);
        }

        // A fault watcher is attached to every new tail. It cancels the shared token so that
        // queued ordinary continuations are skipped. It then marks the handler disconnected and
        // sends the failure inbound directly through the context, not through the chain.
        _task.ContinueWith(task =>
            {
                 // The lock is needed because RecreateCancellationTokenSourceIfNeeded can replace
                 // the source under the same lock.
                 lock (_syncObject)
                 {
                     _cancellationTokenSource.Cancel();
                 }

                _isDisconnected = true;
                context.SendInboundStream(new PipelineFailureMessage(task.Exception));
            },
            cancellationTokenForThisMessage, TaskContinuationOptions.OnlyOnFaulted, _taskScheduler);
    }
}
