/*
 * Disposable facade that surfaces the exchanger lifecycle as plain events: ready to request,
 * received, failed, disconnected and changed. It also fetches related symbols asynchronously and
 * supplies the first IDeferExchangerState.
 */
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols.Exchangers.Defer;
using System;

namespace Mobile.Domain.Symbols.Exchangers.States
{
    public interface IDeferExchangerContextFacade : IDisposable
    {
        event Action ReadyToRequestExchanger;

        event Action<IAssetExchanger> ExchangerReceived;

        event Action FailedToReceiveExchanger;

        event Action Disconnected;

        event Action Changed;

        IPromise<GetRelatedSymbolsPromiseResult> GetRelatedSymbolsAsync();

        IDeferExchangerState CreateInitialState();
    }
}
