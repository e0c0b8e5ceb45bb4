/*
 * A separate country list exposed only as an enumerable, with no lookup methods.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Repositories.Countries
{
    public interface IFundsManagementCountryRepository
    {
        IEnumerable<ICountry> Items { get; }
    }
}
