/*
 * Immutable record of the country and continent for an IP address, compared by value.
 */
namespace Mobile.Domain.CId.Geo
{
    public record GeoIpCountry(
        string IPAddress,
        string ContinentCode,
        string ContinentName,
        string CountryIsoCode,
        string CountryName);
}
