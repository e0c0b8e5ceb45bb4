using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Server.Connection.CId.Geo;

/// <summary>
/// The country the account server last resolved for the device's address, kept so it is known at
/// the next start before the server answers again.
/// </summary>
public class GeoIpCountryMemento : IRootMemento
{
    public string IPAddress { get; set; }

    public string ContinentCode { get; set; }

    public string ContinentName { get; set; }

    public string CountryIsoCode { get; set; }

    public string CountryName { get; set; }
}

public class GeoIpCountryMementoMap : ClassMap<GeoIpCountryMemento>
{
    public GeoIpCountryMementoMap()
    {
        Map(nameof(GeoIpCountryMemento.IPAddress), m => m.IPAddress, (m, value) => m.IPAddress = value);
        Map(nameof(GeoIpCountryMemento.ContinentCode), m => m.ContinentCode, (m, value) => m.ContinentCode = value);
        Map(nameof(GeoIpCountryMemento.ContinentName), m => m.ContinentName, (m, value) => m.ContinentName = value);
        Map(nameof(GeoIpCountryMemento.CountryIsoCode), m => m.CountryIsoCode, (m, value) => m.CountryIsoCode = value);
        Map(nameof(GeoIpCountryMemento.CountryName), m => m.CountryName, (m, value) => m.CountryName = value);
    }
}
