/*
 * Value key identifying a symbol by an optional name and an optional unified id, compared by both
 * fields. The == and != operators route through Equals.
 */
using System;
using System.Diagnostics;

namespace Mobile.Domain.Symbols
{
    [DebuggerDisplay("{Name}({UnifiedId})")]
    public readonly struct SymbolPersistenceId : IEquatable<SymbolPersistenceId>
    {
        /// <summary>
        /// Holds the default value, with both Name and UnifiedId null.
        /// </summary>
        public static SymbolPersistenceId Empty;

        public bool Equals(SymbolPersistenceId other)
        {
            // The static object Equals treats two nulls as equal, so Empty equals any id with null
            // name and null UnifiedId.
            return Equals(Name, other.Name) && Equals(UnifiedId, other.UnifiedId);
        }

        public override bool Equals(object? obj)
        {
            if (obj is SymbolPersistenceId obj2)
            { return Equals(obj2); }
            return false;
        }

        public override int GetHashCode()
        {
            // A null name contributes 0, and a null UnifiedId also hashes to 0.
            return ((Name != null ? Name.GetHashCode() : 0) * 397) ^ UnifiedId.GetHashCode();
        }

        public SymbolPersistenceId(string? name, int? unifiedId)
        {
            Name = name;
            UnifiedId = unifiedId;
        }

        public string? Name { get; }
        public int? UnifiedId { get; }

        public static bool operator ==(SymbolPersistenceId left, SymbolPersistenceId right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(SymbolPersistenceId left, SymbolPersistenceId right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// For example, name EURUSD with id 5 gives "EURUSD(5)", and Empty gives "()".
        /// </summary>
        public string FormatForLog()
        {
            return $"{Name}({UnifiedId})";
        }
    }
}
