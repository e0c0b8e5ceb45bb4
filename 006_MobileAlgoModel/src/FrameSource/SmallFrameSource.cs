using System;
using Core.Tools.Extensions;
using Mobile.AlgoModel.Dispatchers;
using Mobile.AlgoModel.Messages;

namespace Mobile.AlgoModel.FrameSource;

/// <summary>
/// Raises Frame after each message the algo thread has handled, so chart sources can publish what
/// the message changed in one go. RaiseFrame raises it on demand, e.g. one last time on shutdown.
/// </summary>
public sealed class SmallFrameSource : ISmallFrameSource
{
    private readonly IMessageExchanger _messageExchanger;

    public SmallFrameSource(IMessageExchanger messageExchanger)
    {
        _messageExchanger = messageExchanger;
        _messageExchanger.MessageHandled += OnMessageHandled;
    }

    public event Action Frame;

    public void RaiseFrame()
    {
        Frame.Raise();
    }

    public void Dispose()
    {
        _messageExchanger.MessageHandled -= OnMessageHandled;
    }

    private void OnMessageHandled(Message message)
    {
        RaiseFrame();
    }
}
