/*
 * Listener called, without arguments, when an exchanger's CanExchange value changes.
 */
namespace Mobile.Domain.Symbols.Exchangers
{
    public interface ICanExchangeChangedListener
    {
        void OnCanExchangeChanged();
    }
}
