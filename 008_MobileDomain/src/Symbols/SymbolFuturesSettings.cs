/*
 * Concrete futures-settings record holding the expiration and last-trade UTC times. Its equality,
 * hashing, printing and deconstruction all defer to SymbolFuturesSettingsBase. Only the printed
 * type name and the equality contract are its own.
 */
using System;
using System.Text;

namespace Mobile.Domain.Symbols
{
    public record SymbolFuturesSettings
        : SymbolFuturesSettingsBase
    {
        public SymbolFuturesSettings(DateTime? ExpirationDateTimeMinutesUtc, DateTime? LastTradeDateTimeMinutesUtc) : base(ExpirationDateTimeMinutesUtc, LastTradeDateTimeMinutesUtc)
        {
        }

        /// <summary>
        /// Returning this type makes the base Equals reject any instance of another derived record,
        /// even one with the same two dates.
        /// </summary>
        protected override Type EqualityContract => typeof(SymbolFuturesSettings);

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("SymbolFuturesSettings");
            stringBuilder.Append(" { ");
            // The base PrintMembers always returns true, so the output is "SymbolFuturesSettings {
            // ExpirationDateTimeMinutesUtc = ..., LastTradeDateTimeMinutesUtc = ... }".
            if (PrintMembers(stringBuilder))
            {
                stringBuilder.Append(' ');
            }
            stringBuilder.Append('}');
            return stringBuilder.ToString();
        }

        protected override bool PrintMembers(StringBuilder builder)
        {
            return base.PrintMembers(builder);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public virtual bool Equals(SymbolFuturesSettings? other)
        {
            // Same reference is equal at once. Otherwise the base compares the contract and both
            // dates, and a null other yields false there.
            return (object)this == other || base.Equals((SymbolFuturesSettingsBase)other);
        }

        /// <summary>
        /// Copy constructor that lets a with expression clone the instance before init setters
        /// change a date.
        /// </summary>
        protected SymbolFuturesSettings(SymbolFuturesSettings original) : base(original)
        {
        }

        public void Deconstruct(out DateTime? ExpirationDateTimeMinutesUtc, out DateTime? LastTradeDateTimeMinutesUtc)
        {
            ExpirationDateTimeMinutesUtc = this.ExpirationDateTimeMinutesUtc;
            LastTradeDateTimeMinutesUtc = this.LastTradeDateTimeMinutesUtc;
        }
    }
}
