using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Geo;
using Mobile.Domain.Repositories.Countries;

namespace Mobile.Infrastructure.Server.Connection.CId.Geo;

/// <summary>
/// The user's country: the country the account server places the device in by its address. Ready once the
/// account server has said where that is; the country is null when it names none this app knows.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IUserCountryProvider))]
public sealed class UserCountryProvider : ReadyStatusProviderBase, IUserCountryProvider, IDisposable
{
    private readonly IGeoIpCountryRepository _geoIpCountryRepository;
    private readonly ICountryRepository _countryRepository;

    public UserCountryProvider(IGeoIpCountryRepository geoIpCountryRepository, ICountryRepository countryRepository)
    {
        _geoIpCountryRepository = geoIpCountryRepository;
        _countryRepository = countryRepository;
        _geoIpCountryRepository.GeoIpCountryChanged += Update;
        Update();
    }

    public ICountry? Country { get; private set; }

    private void Update()
    {
        var geoIpCountry = _geoIpCountryRepository.GeoIpCountry;
        Country = string.IsNullOrEmpty(geoIpCountry?.CountryIsoCode) ? null : _countryRepository.GetCountryByAlpha2(geoIpCountry.CountryIsoCode);
        IsReady = geoIpCountry != null;
    }

    public void Dispose()
    {
        _geoIpCountryRepository.GeoIpCountryChanged -= Update;
    }
}
