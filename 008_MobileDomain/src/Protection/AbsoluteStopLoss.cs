/*
 * Represents a stop loss set at a fixed price, with value equality over price, trigger method,
 * trailing flag and guaranteed flag. Instances are immutable. The static factories return null
 * when no price is given, so callers get either a complete stop loss or none. TryCreateFrom keeps
 * a position's existing stop-loss settings and swaps in a new price.
 */
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Protection;
using System;

namespace Mobile.Domain.Protection
{
    public sealed class AbsoluteStopLoss : IStopLoss
    {
        public AbsoluteStopLoss(decimal price, OrderTriggerMethod triggerMethod, bool isTrailing, bool isGuaranteed)
        {
            Price = price;
            TriggerMethod = triggerMethod;
            IsTrailing = isTrailing;
            IsGuaranteed = isGuaranteed;
        }

        public decimal Price { get; }
        public OrderTriggerMethod TriggerMethod { get; }

        public bool IsTrailing { get; }
        public bool IsGuaranteed { get; }

        private bool Equals(AbsoluteStopLoss other)
        {
            return Price == other.Price && TriggerMethod == other.TriggerMethod && IsTrailing == other.IsTrailing && IsGuaranteed == other.IsGuaranteed;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The class is sealed, so this makes equality exact-type only: a different IStopLoss
            // implementation with the same values never compares equal.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((AbsoluteStopLoss) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the same four fields that Equals compares, so equal instances share a
                // hash. The unchecked block lets the multiplications by 397 wrap on overflow
                // instead of throwing.
                var hashCode = Price.GetHashCode();
                hashCode = (hashCode*397) ^ (int) TriggerMethod;
                hashCode = (hashCode*397) ^ IsTrailing.GetHashCode();
                hashCode = (hashCode*397) ^ IsGuaranteed.GetHashCode();
                return hashCode;
            }
        }

        public static AbsoluteStopLoss TryCreateFrom(IPosition position, decimal? newPrice)
        {
            // A position with no trigger method falls back to the enum default, so the
            // ArgumentException in TryCreate cannot come from this path. A null newPrice still
            // yields null.
            return TryCreate(newPrice, position.StopLossTriggerMethod ?? default, position.IsStopLossTrailing, position.IsGuaranteedStopLoss);
        }

        /// <summary>
        /// A null price returns null whatever the other arguments are. A price without a trigger
        /// method throws, because a stop loss needs both.
        /// </summary>
        public static AbsoluteStopLoss TryCreate(decimal? price, OrderTriggerMethod? stopLossTriggerMethod, bool isTrailing, bool isGuaranteed)
        {
            if (price == null)
            {
                return null;
            }

            if (stopLossTriggerMethod == null)
            {
                throw new ArgumentException($"{nameof(stopLossTriggerMethod)} should be specified when price is specified.", nameof(stopLossTriggerMethod));
            }

            return new AbsoluteStopLoss(price.Value, stopLossTriggerMethod.Value, isTrailing, isGuaranteed);
        }
    }
}
