/*
 * Carries the server's answer to one symbol request: the symbol, or an error code with an optional
 * description.
 */
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.Promises
{
    /// <summary>
    /// Result of one symbol request to the server: the symbol, or why there is none.
    /// </summary>
    public class GetSymbolPromiseResult : PromiseResult
    {
        /// <summary>
        /// A null symbol gives a failure with SymbolNotFound, so a success always has a non-null
        /// Symbol.
        /// </summary>
        public GetSymbolPromiseResult(ISymbol symbol)
            : base(symbol != null)
        {
            Symbol = symbol;
            if (symbol == null)
            {
                Error = GetSymbolError.SymbolNotFound;
            }
        }

        /// <summary>
        /// Symbol stays null on this path.
        /// </summary>
        public GetSymbolPromiseResult(GetSymbolError error, string errorDescription = null)
            : base(false)
        {
            Error = error;
            ErrorDescription = errorDescription;
        }

        public ISymbol Symbol { get; }

        public GetSymbolError? Error { get; }

        public string ErrorDescription { get; }

        public override string ToString()
        {
            // A failure prints the error code and then the description, which may be empty.
            return Succeed ? $"Succeed: {Symbol?.Name}" : $"Failed: {Error} {ErrorDescription}";
        }
    }
}
