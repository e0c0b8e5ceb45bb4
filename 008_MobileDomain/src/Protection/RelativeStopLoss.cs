/*
 * Immutable stop loss expressed as a pip distance, with a trigger method and trailing and
 * guaranteed flags, compared by value across all four fields. TryCreate is the checked way in: it
 * maps a missing distance to null and rejects a distance that has no trigger method.
 */
using System;
using Mobile.Domain.Trading.Protection;

namespace Mobile.Domain.Protection
{
	public class RelativeStopLoss : IStopLoss
	{
		public RelativeStopLoss(decimal pips, OrderTriggerMethod triggerMethod, bool isTrailing, bool isGuaranteed)
		{
			Pips = pips;
			TriggerMethod = triggerMethod;
			IsTrailing = isTrailing;
			IsGuaranteed = isGuaranteed;
		}

		public decimal Pips { get; }

		public OrderTriggerMethod TriggerMethod { get; }

		public bool IsTrailing { get; }

		public bool IsGuaranteed { get; }

		protected bool Equals(RelativeStopLoss other)
		{
			return Pips == other.Pips && TriggerMethod == other.TriggerMethod && IsTrailing == other.IsTrailing && IsGuaranteed == other.IsGuaranteed;
		}

		public override bool Equals(object obj)
		{
			if (obj is null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// Requires an exact type match, so a subclass instance never equals a RelativeStopLoss
			// even when the fields match.
			if (obj.GetType() != GetType())
			{
				return false;
			}

			return Equals((RelativeStopLoss) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Uses the same four fields as Equals, so equal stop losses hash alike. Overflow
				// wraps inside unchecked.
				var hashCode = Pips.GetHashCode();
				hashCode = (hashCode * 397) ^ (int) TriggerMethod;
				hashCode = (hashCode * 397) ^ IsTrailing.GetHashCode();
				hashCode = (hashCode * 397) ^ IsGuaranteed.GetHashCode();
				return hashCode;
			}
		}

		public static RelativeStopLoss TryCreate(decimal? pips, OrderTriggerMethod? stopLossTriggerMethod, bool isTrailing, bool isGuaranteed)
		{
			if (!pips.HasValue)
			{
				return null;
			}

			// A pip distance with no trigger method is rejected with an ArgumentException instead
			// of a null result.
			if (!stopLossTriggerMethod.HasValue)
			{
				throw new ArgumentException($"{nameof(stopLossTriggerMethod)} should be specified when {nameof(pips)} is specified.", nameof(stopLossTriggerMethod));
			}

			return new RelativeStopLoss(pips.Value, stopLossTriggerMethod.Value, isTrailing, isGuaranteed);
		}

		public static RelativeStopLoss TryCreate(decimal? pips)
		{
			// Shorthand defaults: Trade trigger method, not trailing, not guaranteed. Null pips
			// still give null.
			return TryCreate(pips, OrderTriggerMethod.Trade, false, false);
		}

		public override string ToString()
		{
			return $"<{nameof(Pips)}: {Pips}, {nameof(TriggerMethod)}: {TriggerMethod}, {nameof(IsTrailing)}: {IsTrailing}, {nameof(IsGuaranteed)}: {IsGuaranteed}>";
		}
	}
}
