/*
 * One state of a deferred exchanger. It answers rate and exchange queries, and each transition
 * method returns the state to use next, so the caller keeps the returned value as its current
 * state.
 */
namespace Mobile.Domain.Symbols.Exchangers.States
{
    public interface IDeferExchangerState
    {
        bool CanExchange { get; }

        decimal? ExchangeRate { get; }

        bool IsFaulted { get; }

        decimal Exchange(decimal value);

        void Activate();

        void Deactivate();

        IDeferExchangerState SetExchanger(IAssetExchanger assetExchanger);

        IDeferExchangerState HandleDispose();

        IDeferExchangerState Disconnect();

        IDeferExchangerState Fail();

        IDeferExchangerState RequestExchanger();
    }
}
