/*
 * Eight ranges valued 0 to 7 by declaration order, so reordering them changes their numbers.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum AmountOfForexTradesLast12Months
    {
        Range1,
        Range2,
        Range3,
        Range4,
        Range5,
        Range6,
        Range7,
        Range8
    }
}
