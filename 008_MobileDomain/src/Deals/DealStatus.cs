/*
 * Filled is 0 up to InternallyRejected at 5, so the explicit Booked = 6 keeps the values
 * contiguous through Cancelled = 8.
 */
namespace Mobile.Domain.Deals
{
    public enum DealStatus : int
    {
        Filled,
        PartiallyFilled,
        Rejected,
        Error,
        Missed,
        InternallyRejected,
        Booked = 6,
        BookedFailed = 7,
        Cancelled = 8,
    }
}
