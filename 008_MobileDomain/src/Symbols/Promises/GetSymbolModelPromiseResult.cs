/*
 * Carries the result of a single symbol lookup: the symbol that was found, or an error code with
 * an optional description.
 */
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.Promises
{
    /// <summary>
    /// Result of looking up one symbol: the symbol when found, else the error.
    /// </summary>
    public class GetSymbolModelPromiseResult : PromiseResult
    {
        /// <summary>
        /// Passing null gives a failure with SymbolNotFound, so a success always has a non-null
        /// SymbolModel.
        /// </summary>
        public GetSymbolModelPromiseResult(ISymbol symbolModel)
            : base(symbolModel != null)
        {
            SymbolModel = symbolModel;
            if (symbolModel == null)
            {
                Error = GetSymbolError.SymbolNotFound;
            }
        }

        /// <summary>
        /// SymbolModel stays null on this path.
        /// </summary>
        public GetSymbolModelPromiseResult(GetSymbolError error, string errorDescription = null)
            : base(false)
        {
            Error = error;
            ErrorDescription = errorDescription;
        }

        public ISymbol SymbolModel { get; }

        public GetSymbolError? Error { get; }

        public string ErrorDescription { get; }

        public override string ToString()
        {
            // A failure without a description prints the error code followed by a trailing space.
            return Succeed ? $"Succeed: {SymbolModel?.Name}" : $"Failed: {Error} {ErrorDescription}";
        }
    }
}
