/*
 * The callback for IValueSource.InvalidatedEvent, taking no arguments.
 */
namespace Mobile.Domain.ValueSources
{
    public interface IInvalidatedEventListener
    {
        void OnInvalidated();
    }
}
