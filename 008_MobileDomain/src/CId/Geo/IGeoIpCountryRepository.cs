/*
 * Holds a GeoIpCountry value and raises an event when it changes.
 */
namespace Mobile.Domain.CId.Geo;

public interface IGeoIpCountryRepository
{
	GeoIpCountry GeoIpCountry { get; }

	event Action GeoIpCountryChanged;
}
