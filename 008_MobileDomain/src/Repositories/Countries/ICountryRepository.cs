/*
 * Country list with lookups by name, by two-letter code, and by numeric id; the id lookup takes a
 * long.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Repositories.Countries
{
    public interface ICountryRepository
    {
        IEnumerable<ICountry> Items { get; }
        ICountry GetCountryByName(string name);
        ICountry GetCountryByAlpha2(string alpha2);
        ICountry GetCountryById(long alpha2);
    }
}
