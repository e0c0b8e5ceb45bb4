/*
 * Five ranges with implicit values 0 to 4, and Range1 is the default.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum AmountOfStocksTradesLast12Months
    {
        Range1,
        Range2,
        Range3,
        Range4,
        Range5
    }
}
