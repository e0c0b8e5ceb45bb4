/*
 * Returns the known countries as an enumerable of ICountry items.
 */
using System.Collections.Generic;
using Mobile.Domain.Repositories.Countries;

namespace Mobile.Domain.Countries
{
    public interface ICountryService
    {
        IEnumerable<ICountry> GetCountries();
    }
}
