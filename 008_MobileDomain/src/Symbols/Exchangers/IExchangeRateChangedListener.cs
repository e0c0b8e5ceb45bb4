/*
 * Listener called with the IAssetExchanger whose exchange rate has changed.
 */
namespace Mobile.Domain.Symbols.Exchangers
{
    public interface IExchangeRateChangedListener
    {
        void OnExchangeRateChanged(IAssetExchanger exchanger);
    }
}
