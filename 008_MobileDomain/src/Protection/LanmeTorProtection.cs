/*
 * Immutable value describing a LanmeTor either as an absolute price or as a distance in pips,
 * chosen by PriceMode. The factory methods set only the amount that matches the mode and return
 * null rather than an empty value. Equality compares the mode and both amounts. CreateFrom derives
 * a new value when an order's entry price moves.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Trading.Orders;

namespace Mobile.Domain.Protection
{
	public readonly struct LanmeTorProtection : IEquatable<LanmeTorProtection>
	{
		public override bool Equals(object obj)
		{
			if (obj is null)
			{
				return false;
			}

			if (obj is LanmeTorProtection z)
			{
				return Equals(z);
			}

			return false;
		}

		public override int GetHashCode()
		{
			// Overflow in the 397 multiply-xor mix wraps instead of throwing. The same three
			// fields feed Equals, so equal values hash alike.
			unchecked
			{
				var hashCode = (int) PriceMode;
				hashCode = (hashCode * 397) ^ AbsoluteLanmeTor.GetHashCode();
				hashCode = (hashCode * 397) ^ RelativeLanmeTor.GetHashCode();
				return hashCode;
			}
		}

		public ProtectionMode PriceMode { get; }

		public decimal? AbsoluteLanmeTor { get; }

		public decimal? RelativeLanmeTor { get; }

		private LanmeTorProtection(ProtectionMode priceMode, decimal? absoluteLanmeTor, decimal? relativeLanmeTor)
		{
			PriceMode = priceMode;
			AbsoluteLanmeTor = absoluteLanmeTor;
			RelativeLanmeTor = relativeLanmeTor;
		}

		public static LanmeTorProtection? FromAbsoluteLanmeTor(decimal? absoluteLanmeTor)
		{
			if (!absoluteLanmeTor.HasValue)
			{
				return null;
			}

			return new LanmeTorProtection(ProtectionMode.Price, absoluteLanmeTor.Value, null);
		}

		public static LanmeTorProtection? FromRelativeLanmeTor(decimal? relativeLanmeTor)
		{
			if (!relativeLanmeTor.HasValue)
			{
				return null;
			}

			return new LanmeTorProtection(ProtectionMode.Pips, null, relativeLanmeTor.Value);
		}

		/// <summary>
		/// Only Pips selects the relative amount; Price and every other mode read the absolute one.
		/// A Price-mode call that supplies only a relative amount therefore yields null.
		/// </summary>
		public static LanmeTorProtection? TryCreate(ProtectionMode mode, decimal? absoluteLanmeTor, decimal? relativeLanmeTor)
		{
			return mode switch
			{
				ProtectionMode.Pips => FromRelativeLanmeTor(relativeLanmeTor),
				_ => FromAbsoluteLanmeTor(absoluteLanmeTor),
			};
		}

		public bool Equals(LanmeTorProtection other)
		{
			return PriceMode == other.PriceMode && AbsoluteLanmeTor == other.AbsoluteLanmeTor && RelativeLanmeTor == other.RelativeLanmeTor;
		}

		public static bool operator ==(LanmeTorProtection? first, LanmeTorProtection? second)
		{
			// Lifted comparison: two nulls are equal, and a null against a value is unequal.
			// Otherwise the struct Equals decides.
			return EqualityComparer<LanmeTorProtection?>.Default.Equals(first, second);
		}

		public static bool operator !=(LanmeTorProtection? first, LanmeTorProtection? second)
		{
			return !(first == second);
		}

		public static LanmeTorProtection? CreateFrom(IOrder order, decimal newPrice)
		{
			// In Price mode the LanmeTor moves by the same amount as the entry. With LanmeTor
			// 1.2000 and entry 1.1900, a new entry of 1.1950 gives 1.2050. A null order LanmeTor
			// makes the sum null, so the result is null.
			return order.ProtectionPriceMode == ProtectionMode.Price
				? FromAbsoluteLanmeTor(order.LanmeTor + (newPrice - order.EntryPrice))
				: CopyFrom(order);
		}

		[Obsolete("Use IOrderProtectionFactory instead")]
		private static LanmeTorProtection? CopyFrom(IOrder order)
		{
			// Pips mode copies the pip distance unchanged. Any mode besides Pips and Price gives
			// null.
			return order.ProtectionPriceMode switch
			{
				ProtectionMode.Pips => FromRelativeLanmeTor(order.LanmeTorInPips),
				ProtectionMode.Price => FromAbsoluteLanmeTor(order.LanmeTor),
				_ => null,
			};
		}
	}
}
