/*
 * Chooses the ordered list of popular symbol names for the user's country from GUI settings and
 * falls back to the settings' default list. The country comes from the geo IP repository. A copy
 * of the latest country is refreshed on every GeoIpCountryChanged event. Readiness follows the
 * settings section's readiness alone; the country plays no part in it. The object is bound to the
 * main thread, and GetSymbolNames asserts it is called there.
 */
using System;
using System.Linq;
using Mobile.Domain.CId.Geo;
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Watchlist;
using Core.Tools.Extensions;
using Mobile.Domain.GuiSettings;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist
{
	[Export(typeof(IPopularMarketsPerCountryRepository))]
	public class PopularMarketsPerCountryRepository : ReadyStatusProviderBase, IPopularMarketsPerCountryRepository, IDisposable
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PopularMarketsPerCountryRepository));
		private readonly IGeoIpCountryRepository _geoIpCountryRepository;
		private readonly IGuiSettings<global::Core.GuiSettings.Model.PopularMarketsPerCountrySettingsSection> _popularMarketsPerCountrySettingsSection;
		/// <summary>
		/// Last country read from the repository; when it is null, GetSymbolNames returns the
		/// default list.
		/// </summary>
		private GeoIpCountry _geoIpCountry;

		public PopularMarketsPerCountryRepository(IGeoIpCountryRepository geoIpCountryRepository,
			IGuiSettings<global::Core.GuiSettings.Model.PopularMarketsPerCountrySettingsSection> popularMarketsPerCountrySettingsSection) : base(ThreadKind.MainThread)
		{
			_geoIpCountryRepository = geoIpCountryRepository;
			_popularMarketsPerCountrySettingsSection = popularMarketsPerCountrySettingsSection;

			_popularMarketsPerCountrySettingsSection.IsReadyChanged += OnGuiSettingsReady;

			_geoIpCountryRepository.GeoIpCountryChanged += OnGeoIpCountryChanged;
			// Called once directly so the current country is captured and readiness is set without
			// waiting for the first event.
			OnGeoIpCountryChanged();
		}

		public string[] GetSymbolNames()
		{
			ThreadAssert.IsMain();

			_logger.Info($"CTXM-12963 GetSymbolNames: GeoIpCountry:{_geoIpCountry?.CountryIsoCode ?? "<NULL>"}. _geoIpCountryRepository.GeoIpCountry:{_geoIpCountryRepository.GeoIpCountry}.");

			if (_geoIpCountry == null)
			{
				return _popularMarketsPerCountrySettingsSection.Section.DefaultOrderedSymbolNames;
			}

			// Takes the first settings set whose alpha-2 codes include the current country's ISO
			// code; for example, a set listing codes DE and AT matches a country whose code is AT.
			// If Sets is null or no set matches, the result is null.
			var symbolNamesFromSettings = _popularMarketsPerCountrySettingsSection.Section
				.Sets?
				.FirstOrDefault(set => set.CountriesAlpha2Codes.Any(code => code == _geoIpCountry.CountryIsoCode))?
				.OrderedSymbolNames;

			if (symbolNamesFromSettings != null)
			{
				_logger.Info($"CTXM-12963 GetSymbolNames: returning symbolNamesFromSettings sets for country: {_geoIpCountry.CountryIsoCode}");
				return symbolNamesFromSettings;
			}

			// The joined string is used only for logging; the method returns
			// DefaultOrderedSymbolNames as the section exposes it.
			var defaultSettings = _popularMarketsPerCountrySettingsSection.Section.DefaultOrderedSymbolNames?.JoinToString();
			_logger.Info($"CTXM-12963 GetSymbolNames: country not found. Returning default symbolNamesFromSettings: {defaultSettings}");
			return _popularMarketsPerCountrySettingsSection.Section.DefaultOrderedSymbolNames;
		}

		private void OnGeoIpCountryChanged()
		{
			_geoIpCountry = _geoIpCountryRepository.GeoIpCountry;
			UpdateReadyStatus();
		}

		private void UpdateReadyStatus()
		{
			IsReady = _popularMarketsPerCountrySettingsSection.IsReady;
		}

		private void OnGuiSettingsReady()
			=> UpdateReadyStatus();

		/// <summary>
		/// After unsubscribing, neither country changes nor settings readiness update this object
		/// any more.
		/// </summary>
		public void Dispose()
		{
			_popularMarketsPerCountrySettingsSection.IsReadyChanged -= OnGuiSettingsReady;
			_geoIpCountryRepository.GeoIpCountryChanged -= OnGeoIpCountryChanged;
		}
	}
}
