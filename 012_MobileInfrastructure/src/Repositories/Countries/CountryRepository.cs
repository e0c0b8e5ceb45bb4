/*
 * Answers country lookups by scanning ICountryService.GetCountries() on every call, with no
 * caching in this class. Each lookup returns the first match or null. Id lookups first pass the id
 * through GetCorrectId.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Countries;
using Mobile.Domain.Repositories.Countries;

namespace Mobile.Infrastructure.Repositories.Countries;

[Export(typeof(ICountryRepository))]
public sealed class CountryRepository: ICountryRepository
{
	private readonly ICountryService _countryService;

	public CountryRepository(ICountryService countryService)
	{
		_countryService = countryService;
	}

	public IEnumerable<ICountry> Items => _countryService.GetCountries();
	
	public ICountry? GetCountryByName(string name)
	{
		// The comparison uses string ==, so it is ordinal and case-sensitive.
		return _countryService.GetCountries().FirstOrDefault(c => c.Name == name);
	}

	public ICountry? GetCountryByAlpha2(string alpha2)
	{
		return _countryService.GetCountries().FirstOrDefault(c => c.Alpha2 == alpha2);
	}

	public ICountry? GetCountryById(long id)
	{
		return _countryService.GetCountries().FirstOrDefault(c => c.Id == GetCorrectId(id));
	}

	public bool Contains(long id)
	{
		id = GetCorrectId(id);
		return _countryService.GetCountries().Any(c => c.Id == id);
	}

	private static long GetCorrectId(long id)
	{
		// Remaps four ids to other ids before matching; for example, 736 is looked up as 729.
		// Every other id is used as given.
		switch (id)
		{
			case 736:
				return 729;
			case 530:
				return 534;
			case 1000:
				return 831;
			case 1001:
				return 832;

			default:
				return id;
		}
	}
}
