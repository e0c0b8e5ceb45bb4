/*
 * Creates an unsubscribe timer for the given value of any type T.
 */
namespace Mobile.Domain.Symbols.Quotes
{
    public interface IUnsubscribeTimerFactory
    {
        IUnsubscribeTimer<T> Create<T>(T symbol);
    }
}
