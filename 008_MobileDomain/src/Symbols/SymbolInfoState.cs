/*
 * Describes one symbol by name, market sessions and time-zone display name. Equality and hashing
 * depend on the name alone.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Symbols
{
    public class SymbolInfoState : System.IEquatable<SymbolInfoState>
    {
        public SymbolInfoState(string name, IEnumerable<MarketSession> marketSessions, System.TimeZoneInfo timeZone)
        {
            Name = name;
            Sessions = marketSessions;
            // Only the display name is kept, and a null time zone leaves TimeZone null.
            TimeZone = timeZone?.DisplayName;
        }

        public string Name { get; }
        public string? TimeZone { get; }
        public IEnumerable<MarketSession> Sessions { get; }

        public bool Equals(SymbolInfoState? other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Sessions and TimeZone are ignored, so two states with the same name but different
            // sessions are equal.
            return string.Equals(Name, other.Name);
        }

        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The runtime types must match exactly, so a subclass instance never equals a plain
            // SymbolInfoState.
            return obj.GetType() == GetType() && Equals((SymbolInfoState)obj);
        }

        public override int GetHashCode()
        {
            // Built from Name only to stay consistent with Equals; a null name hashes to 0.
            return (Name != null ? Name.GetHashCode() : 0)*397;
        }
    }
}
