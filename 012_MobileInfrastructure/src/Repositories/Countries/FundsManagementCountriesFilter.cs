/*
 * Decides whether a country is allowed by checking its alpha-2 code against a restricted set. The
 * codes are copied into a HashSet once at construction, so later changes from the provider are not
 * seen, and matching is case-sensitive.
 */
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Repositories.Countries;

namespace Mobile.Infrastructure.Repositories.Countries;

[Export(typeof(IFundsManagementCountriesFilter))]
public class FundsManagementCountriesFilter: IFundsManagementCountriesFilter
{
	private readonly HashSet<string> _restrictedCountriesAlpha2Codes;

	public FundsManagementCountriesFilter(IFundsManagementRestrictedCountriesAlpha2CodesProvider restrictedCountriesAlpha2CodesProvider)
	{
		_restrictedCountriesAlpha2Codes = new HashSet<string>(restrictedCountriesAlpha2CodesProvider.RestrictedAlpha2Codes);
	}

	public bool IsAllowed(ICountry country)
	{
		return !_restrictedCountriesAlpha2Codes.Contains(country.Alpha2);
	}
}
