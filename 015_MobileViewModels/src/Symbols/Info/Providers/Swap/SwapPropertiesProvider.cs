/*
 * Turns a symbol's swap data into display rows. It reads SwapLong, SwapShort, the calculation type
 * and the triple-swap day from the symbol model, formats them with the current culture, and wraps
 * each header and value in constant value sources. Titles and unit words come from the injected
 * configuration. The rows are first built in the constructor through the base class's
 * UpdateProperties, which calls CreateProperties.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Localization;

namespace Mobile.ViewModels.Symbols.Info.Providers.Swap
{
    /// <summary>
    /// Builds the swap rows of one symbol: long and short swap in the unit the symbol's swap is
    /// calculated in, and the day on which the triple swap is charged when the symbol has one.
    /// </summary>
    [Export(InstanceKind.SingleInstancePerObject, typeof(ISwapPropertiesProvider))]
    public class SwapPropertiesProvider : SymbolPropertiesProviderBase, ISwapPropertiesProvider
    {
        private readonly ISwapPropertiesConfiguration _configuration;
        private readonly ISymbolPropertyViewModelFactory _symbolPropertyViewModelFactory;

        public SwapPropertiesProvider(ISymbolContext symbolContext,
            ISymbolPropertyViewModelFactory symbolPropertyViewModelFactory,
            ISwapPropertiesConfiguration configuration,
            ICurrentCultureService currentCultureService) : base(symbolContext, currentCultureService)
        {
            _symbolPropertyViewModelFactory = symbolPropertyViewModelFactory;
            _configuration = configuration;

            // Runs only after both fields are set, because CreateProperties reads the
            // configuration and the factory.
            UpdateProperties();
        }

        protected override IEnumerable<ISymbolPropertyViewModel> CreateProperties()
        {
            yield return CreateSymbolProperty(_configuration.SwapLongTitle, FormatSwap(SymbolModel.SwapLong));
            yield return CreateSymbolProperty(_configuration.SwapShortTitle, FormatSwap(SymbolModel.SwapShort));

            // A null triple-swap day leaves just the two swap rows; otherwise GetDayName gives the
            // weekday's name in the current culture, such as Wednesday in an English culture.
            if (SymbolModel.Swap3DaysRollover is { } tripleSwapDay)
            {
                yield return CreateSymbolProperty(_configuration.ThreeDaysSwapsTitle,
                    CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(tripleSwapDay));
            }
        }

        /// <summary>
        /// Example: 1.5 by pips gives "1.5 pips", -0.25 in percentage gives "-0.25%".
        /// </summary>
        private string FormatSwap(decimal swap)
        {
            // The custom format keeps up to ten decimals and drops trailing zeros, so 1.50 becomes
            // "1.5" and 2.0 becomes "2"; the decimal separator follows the current culture.
            var value = swap.ToString("0.##########", CultureInfo.CurrentCulture);

            switch (SymbolModel.SwapCalculationType)
            {
                case SwapCalculationType.Percentage:
                    return value + "%";
                case SwapCalculationType.Points:
                case SwapCalculationType.INMONEYBYPOINT:
                    return $"{value} {_configuration.PointsString}";
                // Any calculation type not listed above is shown with the pips word.
                default:
                    return $"{value} {_configuration.PipsString}";
            }
        }

        private ISymbolPropertyViewModel CreateSymbolProperty(string header, string value)
        {
            // Header and value are wrapped as constant sources, so both strings are fixed when the
            // row is created.
            return _symbolPropertyViewModelFactory.Create(new ConstantValueSource<string>(header),
                new ConstantValueSource<string>(value));
        }
    }
}
