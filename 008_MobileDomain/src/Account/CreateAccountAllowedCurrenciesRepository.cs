/*
 * Keeps the demo and live lists of currencies that a new account may be funded in, rebuilt from
 * two settings sources each time RefreshCurrencies is called. When crypto is allowed in the
 * watchlist, the names are copied from the settings as they are. Otherwise the method first waits
 * for the asset repository, then resolves each name to an asset concurrently and keeps only the
 * assets that resolve and are not crypto. Callers read the two public lists afterwards, so they
 * see whatever the last refresh left there.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Extensions;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Assets;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Account
{
    /// <summary>
    /// Ready status comes from the base wrapper, which is built only over the asset repository; the
    /// two settings sources are checked separately inside RefreshCurrencies.
    /// </summary>
    [Export(typeof(ICreateAccountAllowedCurrenciesRepository))]
    public class CreateAccountAllowedCurrenciesRepository : ReadyStatusWrapper, ICreateAccountAllowedCurrenciesRepository
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("CreateAccountAllowedCurrenciesRepository");

        private readonly ICreateAccountGuiSettings<Core.GuiSettings.Model.LiveDepositCurrenciesSettingsSection> _liveDepositCurrenciesSettings;
        private readonly ICreateAccountGuiSettings<Core.GuiSettings.Model.DemoDepositCurrenciesSettingsSection> _demoDepositCurrenciesSettings;

        private readonly IBuildConfiguration _buildConfiguration;
        private readonly IAssetRepository _assetRepository;

        /// <summary>
        /// Both lists start empty, so readers see no currencies until a refresh fills them. The
        /// unfiltered path replaces these instances, while the filtered path clears and refills the
        /// same instances.
        /// </summary>
        public List<string> DemoAllowedDepositCurrencies { get; private set; } = new List<string>();
        public List<string> LiveAllowedDepositCurrencies { get; private set; } = new List<string>();

        public CreateAccountAllowedCurrenciesRepository(
            ICreateAccountGuiSettings<Core.GuiSettings.Model.LiveDepositCurrenciesSettingsSection> liveDepositCurrenciesSettings,
            ICreateAccountGuiSettings<Core.GuiSettings.Model.DemoDepositCurrenciesSettingsSection> demoDepositCurrenciesSettings,
            IBuildConfiguration buildConfiguration,
            IAssetRepository assetRepository) : base(assetRepository)
        {
            _liveDepositCurrenciesSettings = liveDepositCurrenciesSettings;
            _demoDepositCurrenciesSettings = demoDepositCurrenciesSettings;
            _buildConfiguration = buildConfiguration;
            _assetRepository = assetRepository;
        }

        public async Task RefreshCurrencies()
        {
            // If either settings source is not ready, nothing changes and both lists keep their
            // earlier contents.
            if (!_demoDepositCurrenciesSettings.IsReady || !_liveDepositCurrenciesSettings.IsReady)
                return;

            // Without the crypto restriction, names are copied as given, with no asset lookup. A
            // null section or null list leaves that environment's list as it was.
            if (!_buildConfiguration.IsCryptoInWatchlistDisabled)
            {
                if (_demoDepositCurrenciesSettings.Section?.AllowedDepositCurrencies != null)
                    DemoAllowedDepositCurrencies = _demoDepositCurrenciesSettings.Section.AllowedDepositCurrencies.ToList();

                if (_liveDepositCurrenciesSettings.Section?.AllowedDepositCurrencies != null)
                    LiveAllowedDepositCurrencies = _liveDepositCurrenciesSettings.Section.AllowedDepositCurrencies.ToList();
                return;
            }

            //Do not remove. It is vital for proper processing of IsCryptoInWatchlistDisabled functionality.
            await _assetRepository.ReadyAsync(CancellationToken.None);

            if (_demoDepositCurrenciesSettings.Section?.AllowedDepositCurrencies != null)
            {
                // Lookups run concurrently, so results go into a thread-safe bag; the final order
                // of names follows the bag, not the settings.
                var bag = new ConcurrentBag<IAsset>();

                await Task.WhenAll(_demoDepositCurrenciesSettings.Section.AllowedDepositCurrencies
                                                                     .Select(async currency =>
                                                                     {
                                                                         var asset = await _assetRepository.GetAssetByNameAsync(currency, CancellationToken.None);
                                                                         // Names the asset repository cannot resolve are
                                                                         // dropped, as are crypto assets. For example,
                                                                         // settings [USD, EUR, BTC] with EUR unknown and BTC
                                                                         // crypto give [USD].
                                                                         if (asset.Asset != null)
                                                                             if (!(_buildConfiguration.IsCryptoInWatchlistDisabled &&
                                                                                 asset.Asset.AssetType == AssetType.Crypto))
                                                                                 bag.Add(asset.Asset);
                                                                     }));

                DemoAllowedDepositCurrencies.Clear();
                DemoAllowedDepositCurrencies.AddRange(bag.Select(x => x.Name));
            }

            // Live currencies are rebuilt only when this wrapper reports ready. Otherwise the demo
            // list is updated and the live list keeps its previous contents.
            if (!IsReady)
                return;

            if (_liveDepositCurrenciesSettings.Section?.AllowedDepositCurrencies != null)
            {
                var bag = new ConcurrentBag<IAsset>();

                await Task.WhenAll(_liveDepositCurrenciesSettings.Section.AllowedDepositCurrencies
                                                                 .Select(async currency =>
                                                                 {
                                                                     var asset = await _assetRepository.GetAssetByNameAsync(currency, CancellationToken.None);
                                                                     if (asset.Asset != null)
                                                                         if (!(_buildConfiguration.IsCryptoInWatchlistDisabled &&
                                                                             asset.Asset.AssetType == AssetType.Crypto))
                                                                             bag.Add(asset.Asset);
                                                                 }));
                LiveAllowedDepositCurrencies.Clear();
                LiveAllowedDepositCurrencies.AddRange(bag.Select(x => x.Name));
            }
        }
    }
}
