/*
 * Selects the bid or the ask spot price.
 */
namespace Mobile.Domain.Symbols
{
    public enum SpotPriceType
    {
        Bid,
        Ask,
    }
}
