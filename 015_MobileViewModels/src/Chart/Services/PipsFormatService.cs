/*
 * Formats pip amounts as text with as many decimal places as the symbol's digits exceed its pip
 * position. There are three variants: prefixed with the broker's plural pips title, followed by
 * the lower-cased objective word, or bare.
 */
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Localization;

namespace Mobile.ViewModels.Chart.Services
{
    [Core.Container.Export(Core.Container.InstanceKind.Singleton, typeof(IPipsFormatService))]
    public class PipsFormatService : IPipsFormatService
    {
        private readonly IBrokerSpecificStringsProvider _brokerSpecificStringsProvider;

        public PipsFormatService(IBrokerSpecificStringsProvider brokerSpecificStringsProvider)
        {
            _brokerSpecificStringsProvider = brokerSpecificStringsProvider;
        }

        public string FormatPipsWithTitle(DigitsInfo digitsInfo, decimal? pips)
        {
            // The number of zeros equals Digits minus PipPosition. Digits 5 with PipPosition 4
            // gives the format "0.0", so 12.34 prints as "12.3". A null pips value formats as
            // empty text.
            return string.Format("{0}: {1:0." + string.Empty.PadRight(digitsInfo.Digits - digitsInfo.PipPosition, '0') + "}",
                _brokerSpecificStringsProvider.PipsInPlural, pips);
        }

        public string FormatForTargets(DigitsInfo digitsInfo, decimal? pips)
        {
            // The number comes first here and the lower-cased objective word follows it, using the
            // same decimal rule as above.
            return string.Format("{0:0." + string.Empty.PadRight(digitsInfo.Digits - digitsInfo.PipPosition, '0') + "} {1}",
                pips, _brokerSpecificStringsProvider.PipsAsObjective.ToLower());
        }

        public string FormatPipsWithoutTitle(DigitsInfo digitsInfo, decimal? pips)
        {
            return string.Format("{0:0." + string.Empty.PadRight(digitsInfo.Digits - digitsInfo.PipPosition, '0') + "}",
                pips);
        }
    }
}
