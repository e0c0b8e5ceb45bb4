/*
 * Provides the current integer context id, a value for an invalid id, and a way to increase the
 * id.
 */
namespace Mobile.Domain.Symbols.Quotes
{
    public interface ISubscriptionContextIdProvider
    {
        int GetContextId();
        int GetInvalidContextId();
        void Increase();
    }
}
