/*
 * Declares a disposable message exchanger that sets or joins another dispatcher as addressee and
 * begins stopping, with a StopRequested event.
 */
using System;

namespace Mobile.AlgoModel.Dispatchers;

public interface IMessageDispatcher : IMessageExchanger, IDisposable
{
    void SetAddressee(IMessageDispatcher messageDispatcher);

    void Join(IMessageDispatcher addressee);

    void BeginStop();

    event Action StopRequested;
}
