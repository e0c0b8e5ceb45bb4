using System.Collections.Generic;
using Core.Container;

namespace Mobile.Infrastructure.Repositories.Countries;

[Export(typeof(IFundsManagementRestrictedCountriesAlpha2CodesProvider))]
public class FundsManagementRestrictedCountriesAlpha2CodesProvider: IFundsManagementRestrictedCountriesAlpha2CodesProvider
{
	/// <summary>
	/// Uppercase alpha-2 codes, compared exactly against ICountry.Alpha2. Any country listed here
	/// is left out of the fund management list.
	/// </summary>
	public IEnumerable<string> RestrictedAlpha2Codes { get; } = new[]
	{
		"US", // United States
		"UM", // United States (Minor Outlying Islands)
		"KP", // North Korea
		"LY", // Libya
		"PS", // Palestine
		"SY" // Syria
	};
}
