/*
 * Promise result for a related-symbols lookup, pairing the success flag with the symbols found.
 * The factory methods build a successful result or a failed result whose symbol list is empty
 * rather than null.
 */
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.Exchangers.Defer
{
    public class GetRelatedSymbolsPromiseResult : PromiseResult
    {
        public GetRelatedSymbolsPromiseResult(bool succeed, IEnumerable<ISymbol> symbols) : base(succeed)
        {
            Symbols = symbols;
        }

        public IEnumerable<ISymbol> Symbols { get; }

        public static GetRelatedSymbolsPromiseResult CreateSuccess(IEnumerable<ISymbol> symbols)
        {
            return new GetRelatedSymbolsPromiseResult(true, symbols);
        }

        public static GetRelatedSymbolsPromiseResult CreateFailure()
        {
            return new GetRelatedSymbolsPromiseResult(false, Enumerable.Empty<ISymbol>());
        }
    }
}
