/*
 * Formats a blotter value for a named symbol using that symbol's precision. A null value returns
 * "-" at once without touching the repository. Otherwise it waits until the symbol repository is
 * ready, looks the symbol up by name, and formats the value as money with the symbol's digit
 * count.
 */
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Blotter;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Instrumentation.Formatting;
using Core.Tools.Cancellation;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Blotter.Services {
    [Export(InstanceKind.Single, typeof(IBlotterSymbolValueFormatterService))]
    public class BlotterSymbolValueFormatterService : IBlotterSymbolValueFormatterService {
        private readonly IMoneyFormatter _moneyFormatter;
        private readonly ISymbolRepository _symbolRepository;

        public BlotterSymbolValueFormatterService(ISymbolRepository symbolRepository, IMoneyFormatter moneyFormatter) {
            _symbolRepository = symbolRepository;
            _moneyFormatter = moneyFormatter;
        }

        public async Task<string> Format(string symbolName, double? value, IPublicCancellationToken cancellationToken) {
            if (value is null) {
                return "-";
            }

            await _symbolRepository.ReadyAsync(cancellationToken);
            var getSymbolModelResult = await _symbolRepository.GetSymbolModelByName(symbolName, cancellationToken);
            if (!getSymbolModelResult.Succeed) {
                // If the symbol cannot be found, the raw double's ToString is returned, using the
                // current culture and no fixed precision, instead of failing.
                return value.Value.ToString();
            }

            return _moneyFormatter.FormatWithPrecision((decimal)value.Value, getSymbolModelResult.SymbolModel.DigitsInfo.Digits);
        }
    }
}
