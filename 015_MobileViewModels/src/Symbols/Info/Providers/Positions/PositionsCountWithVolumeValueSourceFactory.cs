/*
 * Creates a new positions-count value source for a given symbol context and trade side. Every
 * source it creates shares this factory's position repository and size formatter.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.AssetClass;

namespace Mobile.ViewModels.Symbols.Info.Providers.Positions
{
    public interface IPositionsCountWithVolumeValueSourceFactory
    {
        IPositionsCountWithVolumeValueSource Create(ISymbolContext symbolContext, TradeSide tradeSide);
    }

    [Export(InstanceKind.Global, typeof(IPositionsCountWithVolumeValueSourceFactory))]
    public class PositionsCountWithVolumeValueSourceFactory : IPositionsCountWithVolumeValueSourceFactory
    {
        private readonly IAssetClassSettingsService _assetClassSettingsService;
        private readonly IPositionRepository _positionRepository;
        private readonly ISizeFormatter _sizeFormatter;

        public PositionsCountWithVolumeValueSourceFactory(
            IAssetClassSettingsService assetClassSettingsService,
            IPositionRepository positionRepository,
            ISizeFormatter sizeFormatter)
        {
            _assetClassSettingsService = assetClassSettingsService;
            _positionRepository = positionRepository;
            _sizeFormatter = sizeFormatter;
        }

        /// <summary>
        /// The asset class settings are looked up once, from the symbol the context holds at this
        /// moment, so the new source keeps listening to that asset class's settings. Each call
        /// returns a new instance that registers listeners in its constructor. The caller owns that
        /// instance and must dispose it to remove those listeners.
        /// </summary>
        public IPositionsCountWithVolumeValueSource Create(ISymbolContext symbolContext, TradeSide tradeSide)
        {
            return new PositionsCountWithVolumeValueSource(
                _assetClassSettingsService.GetSettings(symbolContext.Value.AssetClass),
                _positionRepository,
                symbolContext,
                tradeSide,
                _sizeFormatter
            );
        }
    }
}
