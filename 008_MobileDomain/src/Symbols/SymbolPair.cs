/*
 * Immutable value pairing an old and a new symbol. Equality, hashing and printing cover both
 * symbols in order.
 */
namespace Mobile.Domain.Symbols
{
    /// <summary>
    /// Being sealed, it needs no virtual contract, and equality only ever matches another
    /// SymbolPair.
    /// </summary>
    public sealed record SymbolPair
    {
        private readonly ISymbol _oldSymbol;
        private readonly ISymbol _newSymbol;

        /// <summary>
        /// No null checks, so either symbol may be null.
        /// </summary>
        public SymbolPair(ISymbol OldSymbol, ISymbol NewSymbol)
        {
            _oldSymbol = OldSymbol;
            _newSymbol = NewSymbol;
        }

        /// <summary>
        /// Fixed contract type that goes into GetHashCode and the Equals check.
        /// </summary>
        private System.Type EqualityContract => typeof(SymbolPair);

        public ISymbol OldSymbol
        {
            get
            {
                return _oldSymbol;
            }
            init
            {
                _oldSymbol = value;
            }
        }

        public ISymbol NewSymbol
        {
            get
            {
                return _newSymbol;
            }
            init
            {
                _newSymbol = value;
            }
        }

        public override string ToString()
        {
            var stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append("SymbolPair");
            stringBuilder.Append(" { ");
            if (PrintMembers(stringBuilder))
            {
                stringBuilder.Append(' ');
            }
            stringBuilder.Append('}');
            return stringBuilder.ToString();
        }

        private bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("OldSymbol = ");
            // Append(object) uses the symbol's ToString, and a null symbol appends nothing.
            builder.Append(OldSymbol);
            builder.Append(", NewSymbol = ");
            builder.Append(NewSymbol);
            return true;
        }

        public override int GetHashCode()
        {
            // The default comparer defers to the symbols' own Equals and GetHashCode, matching how
            // Equals compares them.
            return ((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295) + System.Collections.Generic.EqualityComparer<ISymbol>.Default.GetHashCode(_oldSymbol)) * -1521134295 + System.Collections.Generic.EqualityComparer<ISymbol>.Default.GetHashCode(_newSymbol);
        }

        public bool Equals(SymbolPair? other)
        {
            // Order matters: a pair of A and B does not equal a pair of B and A.
            return (object)this == other || ((object?)other != null && EqualityContract == other.EqualityContract && System.Collections.Generic.EqualityComparer<ISymbol>.Default.Equals(_oldSymbol, other._oldSymbol) && System.Collections.Generic.EqualityComparer<ISymbol>.Default.Equals(_newSymbol, other._newSymbol));
        }

        /// <summary>
        /// Private copy constructor used when a with expression replaces one of the symbols.
        /// </summary>
        private SymbolPair(SymbolPair original)
        {
            _oldSymbol = original._oldSymbol;
            _newSymbol = original._newSymbol;
        }

        /// <summary>
        /// Allows var (oldSymbol, newSymbol) = pair.
        /// </summary>
        public void Deconstruct(out ISymbol OldSymbol, out ISymbol NewSymbol)
        {
            OldSymbol = this.OldSymbol;
            NewSymbol = this.NewSymbol;
        }
    }
}
