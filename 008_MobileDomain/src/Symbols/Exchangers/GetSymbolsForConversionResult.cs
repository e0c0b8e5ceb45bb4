/*
 * Promise result listing the symbols needed for a conversion together with a success flag. Failed
 * is a shared instance with no symbols.
 */
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.Exchangers
{
    public sealed class GetSymbolsForConversionResult : PromiseResult
    {
        public GetSymbolsForConversionResult(bool succeed, params ISymbol[] symbols)
            : base(succeed)
        {
            Symbols = symbols;
        }

        public GetSymbolsForConversionResult(bool succeed, IEnumerable<ISymbol> symbols)
            : base(succeed)
        {
            // ToArray copies the enumerable once, so later changes to the source sequence do not
            // affect Symbols.
            Symbols = symbols.ToArray();
        }

        public IEnumerable<ISymbol> Symbols { get; }

        public static readonly GetSymbolsForConversionResult Failed =
            new GetSymbolsForConversionResult(false, System.Array.Empty<ISymbol>());
    }
}
