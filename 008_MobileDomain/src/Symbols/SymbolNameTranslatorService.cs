/*
 * Container-exported instance wrapper that forwards to the static SymbolNameTranslator, so callers
 * can depend on ISymbolNameTranslatorService instead.
 */
using Core.Container;

namespace Mobile.Domain.Symbols
{
    [Export(typeof(ISymbolNameTranslatorService))]
    public class SymbolNameTranslatorService : ISymbolNameTranslatorService
    {
        public string? Translate(string? name, bool allowTranslationToSign = true)
        {
            return SymbolNameTranslator.Translate(name, allowTranslationToSign);
        }
    }
}
