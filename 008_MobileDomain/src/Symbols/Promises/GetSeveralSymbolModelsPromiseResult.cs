/*
 * Carries the result of a multi-symbol lookup. Success holds the symbols. Failure holds an error
 * code, an optional description and any symbols found so far.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.Promises
{
    /// <summary>
    /// Result of looking up several symbols. On failure SymbolModels holds what was found, possibly
    /// nothing.
    /// </summary>
    public class GetSeveralSymbolModelsPromiseResult : PromiseResult
    {
        public GetSeveralSymbolModelsPromiseResult(IReadOnlyCollection<ISymbol> symbolModels)
            : base(true)
        {
            // Null becomes an empty array, so SymbolModels is never null.
            SymbolModels = symbolModels ?? Array.Empty<ISymbol>();
        }

        public GetSeveralSymbolModelsPromiseResult(GetSymbolError error, string errorDescription = null, IReadOnlyCollection<ISymbol> symbolModels = null)
            : base(false)
        {
            Error = error;
            ErrorDescription = errorDescription;
            // The same null rule applies on failure, so callers can read partial results without
            // checking for null.
            SymbolModels = symbolModels ?? Array.Empty<ISymbol>();
        }

        public IReadOnlyCollection<ISymbol> SymbolModels { get; }

        /// <summary>
        /// Null on success; making it nullable keeps that state distinct from every error value.
        /// </summary>
        public GetSymbolError? Error { get; }

        public string ErrorDescription { get; }

        public override string ToString()
        {
            // A success with three symbols prints "Succeed: 3 symbols".
            return Succeed ? $"Succeed: {SymbolModels.Count} symbols" : $"Failed: {Error} {ErrorDescription}";
        }
    }
}
