/*
 * Listener called with the IDeferExchanger instance whose state has changed.
 */
namespace Mobile.Domain.Symbols.Exchangers.Defer
{
    public interface IDeferExchangerChangedListener
    {
        void OnDeferExchangerChanged(IDeferExchanger deferExchanger);
    }
}
