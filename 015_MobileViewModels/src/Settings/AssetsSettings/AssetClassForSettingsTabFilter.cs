/*
 * Decides which asset classes the settings tab shows. A class passes only if at least one enabled
 * symbol in the repository belongs to it. When the build configuration sets IsElronexBroker, its
 * name must also contain "Forex". The set of non-empty classes is rebuilt at construction and on
 * every repository readiness change, and then Changed is raised so listeners can re-query. Dispose
 * removes the handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Settings.AssetsSettings
{
    
    [Export(InstanceKind.Singleton, new[] { typeof(IAssetClassForSettingsTabFilter) })]
    public sealed class AssetClassForSettingsTabFilter : IAssetClassForSettingsTabFilter
    {
        private const string Forex = nameof(Forex);

        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ILazyLightSymbolRepository _lazyLightSymbolRepository;

        private readonly HashSet<IAssetClass> _nonEmptyAssetClasses = new HashSet<IAssetClass>();

        public AssetClassForSettingsTabFilter(
            IBuildConfiguration buildConfiguration,
            ILazyLightSymbolRepository lazyLightSymbolRepository)
        {
            _buildConfiguration = buildConfiguration;
            _lazyLightSymbolRepository = lazyLightSymbolRepository;
            
            // Loading is requested before the first rebuild, but the repository may not be ready
            // yet; in that case the set starts empty and is filled once IsReadyChanged fires.
            lazyLightSymbolRepository.LoadItemsIfNeeded();

            UpdateNonEmptyAssetClasses();
            _lazyLightSymbolRepository.IsReadyChanged += UpdateNonEmptyAssetClasses;
        }

        public bool MatchesTheFilter(IAssetClass item)
        {
            if (!_nonEmptyAssetClasses.Contains(item))
                return false;

            // This is a case-sensitive substring test, so "Forex Majors" passes but "forex" does
            // not.
            return !_buildConfiguration.IsElronexBroker || item.Name.Contains(Forex);
        }

        public event Action Changed;

        private void UpdateNonEmptyAssetClasses()
        {
            // The set is cleared first, so while the repository is not ready, every asset class
            // fails the filter.
            _nonEmptyAssetClasses.Clear();
            if (_lazyLightSymbolRepository.IsReady)
            {
                _nonEmptyAssetClasses.AddRange(_lazyLightSymbolRepository.EnabledSymbols.Select(symbol => symbol.AssetClass).Distinct());
            }

            Changed.Raise();
        }

        public void Dispose()
        {
            _lazyLightSymbolRepository.IsReadyChanged -= UpdateNonEmptyAssetClasses;
        }
    }
}
