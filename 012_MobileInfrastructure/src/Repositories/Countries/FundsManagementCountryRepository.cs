/*
 * Exposes only the countries the filter allows. The filter runs once in the constructor and the
 * result is stored as an array, so later changes in the repository or the filter are not
 * reflected.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Repositories.Countries;

namespace Mobile.Infrastructure.Repositories.Countries;

[Export(typeof(IFundsManagementCountryRepository))]
public class FundsManagementCountryRepository: IFundsManagementCountryRepository
{
	public FundsManagementCountryRepository(ICountryRepository countryRepository, IFundsManagementCountriesFilter fundsManagementCountriesFilter)
	{
		Items = countryRepository.Items.Where(fundsManagementCountriesFilter.IsAllowed).ToArray();
	}

	public IEnumerable<ICountry> Items { get; }
}
