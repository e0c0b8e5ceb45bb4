/*
 * Holds the current geo-IP country. It is loaded from the memento in the constructor and then
 * re-requested whenever the communicator becomes ready. A reply equal to the held country changes
 * nothing. A different reply replaces it, is copied field by field into the memento, is saved
 * without waiting, and is announced through GeoIpCountryChanged. A failed request is logged and
 * the previous country is kept.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Geo;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Server.Connection.CId.Geo;

/// <summary>
/// The country the account server places this device in by its address. The last answer is kept
/// in GeoIpCountryMemento, so it is known at start before the connection; it is asked again each
/// time the account connection becomes ready.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IGeoIpCountryRepository))]
public sealed class GeoIpCountryRepository : IGeoIpCountryRepository, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(GeoIpCountryRepository));

    private readonly ICIdCommunicator _cIdCommunicator;
    private readonly GeoIpCountryMemento _memento;
    private readonly Lazy<IPersistenceService> _persistenceServiceLazy;

    public GeoIpCountryRepository(ICIdCommunicator cIdCommunicator, GeoIpCountryMemento memento, Lazy<IPersistenceService> persistenceServiceLazy)
    {
        _cIdCommunicator = cIdCommunicator;
        _memento = memento;
        _persistenceServiceLazy = persistenceServiceLazy;

        // The country is null when the memento was never filled, so consumers must handle having
        // no country until the first successful reply.
        GeoIpCountry = FromMemento(memento);

        _cIdCommunicator.IsReadyChanged += OnCIdCommunicatorIsReadyChanged;
        // Called once directly in case the communicator is already ready, because then no change
        // event would arrive to trigger the first request.
        OnCIdCommunicatorIsReadyChanged();
    }

    public GeoIpCountry GeoIpCountry { get; private set; }

    public event Action GeoIpCountryChanged;

    private void OnCIdCommunicatorIsReadyChanged()
    {
        if (_cIdCommunicator.IsReady)
        {
            // The request is not awaited. Several ready changes can therefore leave several
            // requests in flight, and each applies its reply when it arrives.
            RequestAsync().IgnoreResult();
        }
    }

    private async Task RequestAsync()
    {
        var result = await _cIdCommunicator.SendRequestAsTask<ProtoCHGeoIpCountryRes>(new ProtoCHGeoIpCountryReq(), PublicCancellationToken.None);

        if (!result.Succeed)
        {
            _logger.Info("Failed to receive geo ip country. Reason: " + result.Error?.Description);
            return;
        }

        var response = result.Response;
        var country = new GeoIpCountry(response.IpAddress, response.ContinentCode, response.ContinentName, response.CountryIsoCode, response.CountryName);

        // When no country is held yet, the first successful reply differs from it and is stored.
        if (country == GeoIpCountry)
        {
            return;
        }

        GeoIpCountry = country;

        // The memento is updated before the save starts, so the persisted copy matches the new
        // GeoIpCountry.
        _memento.IPAddress = country.IPAddress;
        _memento.ContinentCode = country.ContinentCode;
        _memento.ContinentName = country.ContinentName;
        _memento.CountryIsoCode = country.CountryIsoCode;
        _memento.CountryName = country.CountryName;
        _persistenceServiceLazy.Value.SaveMementoAsync<GeoIpCountryMemento>().IgnoreResult();

        GeoIpCountryChanged.Raise();
    }

    private static GeoIpCountry FromMemento(GeoIpCountryMemento memento)
    {
        // A memento never filled holds no country.
        if (string.IsNullOrEmpty(memento.CountryIsoCode) && string.IsNullOrEmpty(memento.CountryName))
        {
            return null;
        }

        // A country is built when either the ISO code or the name is present; the other fields may
        // still be empty.
        return new GeoIpCountry(memento.IPAddress, memento.ContinentCode, memento.ContinentName, memento.CountryIsoCode, memento.CountryName);
    }

    public void Dispose()
    {
        _cIdCommunicator.IsReadyChanged -= OnCIdCommunicatorIsReadyChanged;
    }
}
