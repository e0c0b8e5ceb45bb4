/*
 * Supplies the user's country, possibly null, with extended readiness reporting.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Countries;

namespace Mobile.Domain.CId.Geo;

public interface IUserCountryProvider : IReadyStatusProviderExtended
{
	ICountry? Country { get; }
}
