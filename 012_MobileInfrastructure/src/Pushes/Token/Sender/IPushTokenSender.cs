/*
 * Exposes the last sent token and a TokenSent event; disposable.
 */
using System;

namespace Mobile.Infrastructure.Pushes.Token.Sender
{
    public interface IPushTokenSender : IDisposable
    {
        string LastSentToken { get; }
        event Action TokenSent;
    }
}
