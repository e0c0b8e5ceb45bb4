/*
 * Immutable record base for futures timing: a nullable expiration time and a nullable last-trade
 * time, both set only at construction, through init setters or by copying. Equality and hashing
 * use a type contract plus both dates, so derived records with equal dates stay unequal when their
 * types differ. ToString goes through the virtual PrintMembers so derived records can reuse the
 * member text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Mobile.Domain.Symbols
{
    public abstract record SymbolFuturesSettingsBase
    {
        /// <summary>
        /// Backing fields for the init-only properties, so after construction a changed value needs
        /// a new instance, for example through a with expression.
        /// </summary>
        private readonly DateTime? _expirationDateTimeMinutesUtc;
        private readonly DateTime? _lastTradeDateTimeMinutesUtc;

        protected SymbolFuturesSettingsBase(DateTime? ExpirationDateTimeMinutesUtc, DateTime? LastTradeDateTimeMinutesUtc)
        {
            _expirationDateTimeMinutesUtc = ExpirationDateTimeMinutesUtc;
            _lastTradeDateTimeMinutesUtc = LastTradeDateTimeMinutesUtc;
        }

        /// <summary>
        /// Derived records override this so that Equals and GetHashCode tell their instances apart
        /// from those of other types.
        /// </summary>
        protected virtual Type EqualityContract => typeof(SymbolFuturesSettingsBase);

        public DateTime? ExpirationDateTimeMinutesUtc
        {
            get
            {
                return _expirationDateTimeMinutesUtc;
            }
            init
            {
                _expirationDateTimeMinutesUtc = value;
            }
        }

        public DateTime? LastTradeDateTimeMinutesUtc
        {
            get
            {
                return _lastTradeDateTimeMinutesUtc;
            }
            init
            {
                _lastTradeDateTimeMinutesUtc = value;
            }
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("SymbolFuturesSettingsBase");
            stringBuilder.Append(" { ");
            if (PrintMembers(stringBuilder))
            {
                stringBuilder.Append(' ');
            }
            stringBuilder.Append('}');
            return stringBuilder.ToString();
        }

        protected virtual bool PrintMembers(StringBuilder builder)
        {
            // Throws InsufficientExecutionStackException rather than overflowing the stack when
            // printing nests too deeply.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("ExpirationDateTimeMinutesUtc = ");
            // Nullable ToString gives an empty string when unset, so a missing date prints as
            // "ExpirationDateTimeMinutesUtc = " with nothing after it.
            builder.Append(ExpirationDateTimeMinutesUtc.ToString());
            builder.Append(", LastTradeDateTimeMinutesUtc = ");
            builder.Append(LastTradeDateTimeMinutesUtc.ToString());
            // Always true, so ToString always adds the space before the closing brace.
            return true;
        }

        public override int GetHashCode()
        {
            // Mixes the contract type and both dates by repeated multiply-and-add with a fixed
            // constant. These are the same three values Equals compares, so equal records hash
            // alike.
            return (EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(_expirationDateTimeMinutesUtc)) * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(_lastTradeDateTimeMinutesUtc);
        }

        public virtual bool Equals(SymbolFuturesSettingsBase? other)
        {
            // Two null dates compare equal. DateTime equality compares ticks and ignores Kind, so
            // equal ticks with different Kind still match.
            return (object)this == other || ((object?)other != null && EqualityContract == other.EqualityContract && EqualityComparer<DateTime?>.Default.Equals(_expirationDateTimeMinutesUtc, other._expirationDateTimeMinutesUtc) && EqualityComparer<DateTime?>.Default.Equals(_lastTradeDateTimeMinutesUtc, other._lastTradeDateTimeMinutesUtc));
        }

        /// <summary>
        /// Copies both fields directly; derived copy constructors chain here.
        /// </summary>
        protected SymbolFuturesSettingsBase(SymbolFuturesSettingsBase original)
        {
            _expirationDateTimeMinutesUtc = original._expirationDateTimeMinutesUtc;
            _lastTradeDateTimeMinutesUtc = original._lastTradeDateTimeMinutesUtc;
        }

        public void Deconstruct(out DateTime? ExpirationDateTimeMinutesUtc, out DateTime? LastTradeDateTimeMinutesUtc)
        {
            ExpirationDateTimeMinutesUtc = this.ExpirationDateTimeMinutesUtc;
            LastTradeDateTimeMinutesUtc = this.LastTradeDateTimeMinutesUtc;
        }
    }
}
