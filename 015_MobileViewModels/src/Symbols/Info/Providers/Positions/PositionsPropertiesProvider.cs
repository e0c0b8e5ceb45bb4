/*
 * Supplies two rows, buy positions and then sell positions. Each row pairs a localized constant
 * header with a live value source that recomputes its own text, so the values track position
 * changes without the list being rebuilt. The constructor requests the list through
 * UpdateProperties once both factories are stored.
 */
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Symbols.Info.Providers.Positions
{
    [Export(InstanceKind.SingleInstancePerObject, typeof(IPositionsPropertiesProvider))]
    public class PositionsPropertiesProvider : SymbolPropertiesProviderBase, IPositionsPropertiesProvider
    {
        private readonly IPositionsCountWithVolumeValueSourceFactory _positionsCountWithVolumeValueSourceFactory;
        private readonly ISymbolPropertyViewModelFactory _symbolPropertyViewModelFactory;

        public PositionsPropertiesProvider(ISymbolContext symbolContext,
            IPositionsCountWithVolumeValueSourceFactory positionsCountWithVolumeValueSourceFactory,
            ISymbolPropertyViewModelFactory symbolPropertyViewModelFactory,
            ICurrentCultureService currentCultureService) : base(symbolContext, currentCultureService)
        {
            _positionsCountWithVolumeValueSourceFactory = positionsCountWithVolumeValueSourceFactory;
            _symbolPropertyViewModelFactory = symbolPropertyViewModelFactory;
            UpdateProperties();
        }

        /// <summary>
        /// Each enumeration creates two new value sources through the factory, one for each
        /// TradeSide, so enumerating twice produces distinct source instances.
        /// </summary>
        protected override IEnumerable<ISymbolPropertyViewModel> CreateProperties()
        {
            var buyPositionsWithVolumeValueSource =
                _positionsCountWithVolumeValueSourceFactory.Create(SymbolContext, TradeSide.Buy);
            var sellPositionsCountValueSource =
                _positionsCountWithVolumeValueSourceFactory.Create(SymbolContext, TradeSide.Sell);

            yield return _symbolPropertyViewModelFactory.Create(
                new ConstantValueSource<string>(MobileStrings.BuyPositions),
                buyPositionsWithVolumeValueSource
            );
            yield return _symbolPropertyViewModelFactory.Create(
                new ConstantValueSource<string>(MobileStrings.SellPositions),
                sellPositionsCountValueSource);
        }
    }
}
