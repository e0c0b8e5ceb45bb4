/*
 * Builds the base information rows for the symbol in context: base and quote assets, minimum
 * change, pip position, pip size and maximum leverage. Every row except minimum change is switched
 * on or off by configuration or by the leverage result. Leverage comes from an asynchronous
 * repository request, made at construction and again whenever the symbol model updates. A
 * successful result is stored and then UpdateProperties is called, so CreateProperties can include
 * the leverage row.
 */
using System.Collections.Generic;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Symbols.Info.Providers.Base
{
    [Core.Container.Export(Core.Container.InstanceKind.SingleInstancePerContainer,
                           typeof (IBasePropertiesProvider))]
    public sealed class BasePropertiesProvider : SymbolPropertiesProviderBase, IBasePropertiesProvider
    {
        private readonly IBasePropertiesConfiguration _configuration;
        private readonly IDynamicLeverageRepository _dynamicLeverageRepository;
        private readonly ISymbolPropertyViewModelFactory _symbolPropertyViewModelFactory;
        /// <summary>
        /// Holds the last leverage result. It is null until the first request succeeds and is not
        /// cleared while a request for a newer symbol model is pending, so the previous value stays
        /// in use until a new one arrives.
        /// </summary>
        private DynamicLeveragePromiseResult _dynamicLeverageResult;

        public BasePropertiesProvider
            (ISymbolContext symbolContext,
             IDynamicLeverageRepository dynamicLeverageRepository,
             ISymbolPropertyViewModelFactory symbolPropertyViewModelFactory,
             IBasePropertiesConfiguration configuration,
             ICurrentCultureService currentCultureService)
            : base(symbolContext, currentCultureService)
        {
            _dynamicLeverageRepository = dynamicLeverageRepository;
            _symbolPropertyViewModelFactory = symbolPropertyViewModelFactory;
            _configuration = configuration;

            GetDynamicLeverageAndUpdateProperties();
        }

        /// <summary>
        /// Only a successful result is handled here. It is stored before UpdateProperties runs, so
        /// the rows built afterwards see it.
        /// </summary>
        private void GetDynamicLeverageAndUpdateProperties()
        {
            _dynamicLeverageRepository.GetLeverageBySymbolModelAsync(SymbolModel)
                                      .OnSuccess(result =>
                                                 {
                                                     _dynamicLeverageResult = result;
                                                     UpdateProperties();
                                                 });
        }

        protected override void OnSymbolModelUpdated() { GetDynamicLeverageAndUpdateProperties(); }

        /// <summary>
        /// Wraps fixed strings in constant value sources, so a row's header and value stay the same
        /// for the life of that row.
        /// </summary>
        private ISymbolPropertyViewModel CreateSymbolProperty(string header, string value)
        {
            var headerValueSource = new ConstantValueSource<string>(header);
            var valueValueSource = new ConstantValueSource<string>(value);

            return _symbolPropertyViewModelFactory.Create(headerValueSource, valueValueSource);
        }

        /// <summary>
        /// The order of the yields sets the row order. Rows are created lazily, one at a time, as
        /// the sequence is enumerated.
        /// </summary>
        protected override IEnumerable<ISymbolPropertyViewModel> CreateProperties()
        {
            if (_configuration.IsBaseAssetVisible)
            {
                yield return CreateSymbolProperty(MobileStrings.TradeWatch_BaseAsset, SymbolModel.BaseAsset.DisplayName);
            }

            if (_configuration.IsQuoteAssetVisible)
            {
                yield return CreateSymbolProperty(MobileStrings.TradeWatch_QuoteAsset, SymbolModel.QuoteAsset.DisplayName);
            }

            // The minimum change row is always produced, and its title comes from configuration.
            yield return CreateSymbolProperty(_configuration.MinimumChangeTitle,
                                              SymbolModel.DigitsInfo.MinimumChange.ToString());

            if (_configuration.IsPipPositionVisible)
            {
                yield return CreateSymbolProperty(MobileStrings.PipPosition, SymbolModel.DigitsInfo.PipPosition.ToString());
            }

            if (_configuration.IsUnitRiskVisible)
            {
                yield return CreateSymbolProperty(MobileStrings.UnitRisk, SymbolModel.DigitsInfo.PipSize.ToString());
            }

            // Example: Leverage 100 with IsDynamicLeverageSupported false yields a maximum
            // leverage row showing "100". Leverage 0, dynamic leverage being supported, or no
            // result yet all yield no leverage row.
            if (_dynamicLeverageResult != null)
            {
                if (_dynamicLeverageResult.Leverage > 0 && !_dynamicLeverageResult.IsDynamicLeverageSupported)
                {
                    yield return CreateSymbolProperty(MobileStrings.TradeWatch_MaximumLeverage,
                                                      _dynamicLeverageResult.Leverage.ToString());
                }
            }
        }
    }
}
