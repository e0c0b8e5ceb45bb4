/*
 * Predicate over raw push data; Matches returns a bool for each push.
 */
namespace Mobile.Infrastructure.Pushes.Messages
{
    public interface IPushFilter
    {
        bool Matches(IPushData pushData);
    }
}
