/*
 * Wraps an optional symbol model as a promise result whose success is exactly whether the model is
 * non-null; the shared Failed instance carries no model.
 */
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.Promises
{
    /// <summary>
    /// Result of translating one server symbol into a symbol model.
    /// </summary>
    public class SymbolModelPromiseResult : PromiseResult
    {
        public static readonly SymbolModelPromiseResult Failed = new SymbolModelPromiseResult(null);

        public SymbolModelPromiseResult(ISymbol symbolModel)
            : base(symbolModel != null)
        {
            SymbolModel = symbolModel;
        }

        public ISymbol SymbolModel { get; }

        public override string ToString()
        {
            // Succeed implies a non-null model, so Name is read only in that branch.
            return Succeed ? $"Succeed: {SymbolModel.Name}" : "Failed";
        }
    }
}
