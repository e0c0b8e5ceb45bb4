/*
 * Marks a deal as opening (0) or closing (1) a position; Close is a second name for Closing.
 */
namespace Mobile.Domain.Deals
{
    public enum PositionImpact : int
    {
        Opening,
        Closing,
        Close = Closing,
    }
}
