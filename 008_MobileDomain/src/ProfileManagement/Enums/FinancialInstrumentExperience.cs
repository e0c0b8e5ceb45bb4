/*
 * Six answers valued 0 to 5: All is 4 and None is 5, not zero.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum FinancialInstrumentExperience
    {
        Stocks,
        Currencies,
        Indices,
        Commodities,
        All,
        None
    }
}
