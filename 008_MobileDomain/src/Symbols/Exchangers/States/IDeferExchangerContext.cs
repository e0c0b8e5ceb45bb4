/*
 * Context through which deferred-exchanger state objects are built and through which results are
 * reported. It exposes the from and to assets and receives notices of changes, of related symbols,
 * and of an exchanger that was received or failed. The Create methods build each next state:
 * initialized with an exchanger, requesting with a pending promise, disconnected, failed, obsolete
 * assets or disposed.
 */
using Mobile.Domain.Promises;
using System.Collections.Generic;

namespace Mobile.Domain.Symbols.Exchangers.States
{
    public interface IDeferExchangerContext
    {
        IAsset FromAsset { get; }

        IAsset ToAsset { get; }

        void OnChanged();

        void OnRelatedSymbolsReceived(IEnumerable<ISymbol> symbols);

        void OnFailedToReceiveRelatedSymbols();

        IDeferExchangerState CreateInitialized(IAssetExchanger assetExchanger);

        IDeferExchangerState CreateDisconnected();

        IDeferExchangerState CreateFailed();

        IDeferExchangerState CreateRequesting(IPromise<CreateExchangerResult> createExchangerPromise);

        IDeferExchangerState CreateObsoleteAssetsState();

        void OnExchangerReceived(IAssetExchanger assetExchanger);

        void OnFailedToReceiveExchanger();

        void OnExchangerAsyncManagerReady();

        IDeferExchangerState CreateDisposed();
    }
}
