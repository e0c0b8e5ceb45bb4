/*
 * Produces a live text value of the form "count (formatted size)" for one symbol and one trade
 * side, summarizing the matching open positions. It invalidates itself whenever the position
 * collection changes or the trading mode changes, and CalculateValue then rebuilds the string from
 * the repository. Dispose detaches both listeners after base disposal.
 */
using System.Linq;
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.AssetClass;

namespace Mobile.ViewModels.Symbols.Info.Providers.Positions
{
    public class PositionsCountWithVolumeValueSource : ValueSourcePerDependency<string>,
        IRepositoryItemsChangedEventListener,
        ITradingModeChangedListener,
        IPositionsCountWithVolumeValueSource
    {
        private readonly IAssetClassSettings _assetClassSettings;
        private readonly IPositionRepository _positionRepository;
        private readonly ISizeFormatter _sizeFormatter;
        private readonly ISymbolContext _symbolContext;
        /// <summary>
        /// Fixed for the life of the instance, so a buy summary and a sell summary are separate
        /// objects.
        /// </summary>
        private readonly TradeSide _tradeSide;

        public PositionsCountWithVolumeValueSource(
            IAssetClassSettings assetClassSettings,
            IPositionRepository positionRepository,
            ISymbolContext symbolContext,
            TradeSide tradeSide,
            ISizeFormatter sizeFormatter) : base(ThreadKind.Main)
        {
            _assetClassSettings = assetClassSettings;
            _positionRepository = positionRepository;
            _symbolContext = symbolContext;
            _tradeSide = tradeSide;
            _sizeFormatter = sizeFormatter;
            _positionRepository.Positions.ChangedEvent.AddListener(this, true);
            _assetClassSettings.TradingModeChangedEvent.AddListener(this, true);
        }

        public void OnCollectionChanged()
        {
            Invalidate();
        }

        /// <summary>
        /// The asset class argument is ignored, and any notification from the settings this
        /// instance listens to invalidates the value.
        /// </summary>
        public void OnTradingModeChanged(Domain.Symbols.IAssetClass assetClass)
        {
            Invalidate();
        }

        protected override string CalculateValue()
        {
            // Matches positions on the symbol the context holds at calculation time and on the
            // trade side. ToArray lets the count and the volume sum come from a single pass over
            // the repository.
            var positions = _positionRepository.Positions.Where(position =>
                    position.Symbol == _symbolContext.Value &&
                    position.TradeSide == _tradeSide)
                .ToArray();

            // With no matching positions, the count is 0 and the sum is 0, giving "0 (...)" with a
            // zero size inside. With three matching positions, the text starts with "3 (",
            // followed by the summed volume converted to size through the symbol's LotSize and
            // formatted as a long volume.
            var positionVolumeSum = positions.Sum(position => position.Volume);
            var size = positionVolumeSum.FromVolumeToSize(_symbolContext.Value.LotSize);

            return $"{positions.Length} ({_sizeFormatter.FormatWithLongVolume(size, _symbolContext.Value)})";
        }

        public override void Dispose()
        {
            base.Dispose();
            _assetClassSettings.TradingModeChangedEvent.RemoveListener(this);
            _positionRepository.Positions.ChangedEvent.RemoveListener(this);
        }
    }
}
