/*
 * Answers, as a bool, whether funds management allows a given country.
 */
using Mobile.Domain.Repositories.Countries;

namespace Mobile.Infrastructure.Repositories.Countries
{
    public interface IFundsManagementCountriesFilter
    {
        bool IsAllowed(ICountry country);
    }
}
