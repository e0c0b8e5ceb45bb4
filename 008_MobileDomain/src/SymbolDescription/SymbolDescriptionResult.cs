/*
 * Pairs the success flag kept by PromiseResult with the symbol description returned for the
 * request.
 */
using Mobile.Domain.Promises;

namespace Mobile.Domain.SymbolDescription
{
    public class SymbolDescriptionResult : PromiseResult
    {
        public SymbolDescriptionResult(bool succeed, ISymbolDescription symbolDescription)
            : base(succeed)
        {
            SymbolDescription = symbolDescription;
        }
        
        public ISymbolDescription SymbolDescription { get; }
    }
}
