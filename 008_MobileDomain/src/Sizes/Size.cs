/*
 * Models a trade size as either a volume with a lot size or a stake amount, told apart by
 * DomainSizeKind. Instances are immutable and come only from the FromVolume, FromQuantity and
 * FromStake factories, since the constructor is private. Arithmetic operators build new instances
 * through those factories. Binary operations first call CheckIsValidOperation, which throws when
 * kinds or lot sizes differ, and AreComparable lets callers test that beforehand.
 */
using System;
using System.Diagnostics;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Domain.Sizes
{
    [DebuggerDisplay("Kind = {Kind}, Volume = {Volume}, LotSize = {LotSize}, Stake = {Stake}")]
    public class Size : IEquatable<Size>
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("Size");

        /// <summary>
        /// A zero lot size outside stake kind is only logged with the stack trace, not rejected.
        /// Such a size would make Quantity divide by zero.
        /// </summary>
        private Size(decimal volume, decimal lotSize, decimal stake, DomainSizeKind kind)
        {
            Volume = volume;
            LotSize = lotSize;
            Stake = stake;
            Kind = kind;

            if (kind != DomainSizeKind.Stake && lotSize == decimal.Zero)
            {
                _logger.Info(Environment.StackTrace);
                _logger.DevError("CTXM-13528 Size should not be zero if size kind is not stake");
            }
        }

        public decimal Volume { get; }

        public decimal LotSize { get; }

        /// <summary>
        /// Quantity is volume expressed in lots; for example, volume 200000 with lot size 100000
        /// gives 2. Stake sizes report zero.
        /// </summary>
        public decimal Quantity => Kind == DomainSizeKind.Stake ? decimal.Zero : Volume / LotSize;

        public decimal Stake { get; }

        public DomainSizeKind Kind { get; }

        public decimal Value => Kind == DomainSizeKind.Stake ? Stake : Volume;

        /// <summary>
        /// Any kind other than these two throws ArgumentOutOfRangeException.
        /// </summary>
        public bool IsZero =>
            Kind switch
            {
                DomainSizeKind.LotOrUnit => Volume == decimal.Zero,
                DomainSizeKind.Stake => Stake == decimal.Zero,
                _ => throw new ArgumentOutOfRangeException()
            };

        /// <summary>
        /// Lot size must match for both kinds. After that, only the amount that matters for the
        /// kind is compared, so stake sizes ignore volume and volume sizes ignore stake.
        /// </summary>
        public bool Equals(Size other)
        {
            if (other is null)
            {
                return false;
            }

            if (Kind != other.Kind)
            {
                return false;
            }

            if (LotSize != other.LotSize)
            {
                return false;
            }

            if (Kind == DomainSizeKind.Stake)
            {
                return Stake == other.Stake;
            }

            return Volume == other.Volume;
        }

        public static Size FromVolume(decimal volume, decimal lotSize)
        {
            return new Size(volume, lotSize, decimal.Zero, DomainSizeKind.LotOrUnit);
        }

        public static Size FromQuantity(decimal quantity, decimal lotSize)
        {
            // Volume is derived as quantity times lot size; for example, 2 lots of 100000 give
            // volume 200000.
            return new Size(quantity * lotSize, lotSize, decimal.Zero, DomainSizeKind.LotOrUnit);
        }

        public static Size FromStake(decimal stake)
        {
            // Stake sizes carry zero volume and zero lot size, so any two stakes share a lot size
            // and pass CheckIsValidOperation.
            return new Size(decimal.Zero, decimal.Zero, stake, DomainSizeKind.Stake);
        }

        /// <summary>
        /// The comparison operators rely on CompareTo returning exactly -1, 0 or 1. Mismatched
        /// kinds or lot sizes throw InvalidOperationException instead of returning false.
        /// </summary>
        public static bool operator >(Size x, Size y)
        {
            return x.CompareTo(y) == 1;
        }

        public static bool operator >=(Size x, Size y)
        {
            return x.CompareTo(y) >= 0;
        }

        public static bool operator <=(Size x, Size y)
        {
            return x.CompareTo(y) <= 0;
        }

        public static bool operator <(Size x, Size y)
        {
            return x.CompareTo(y) == -1;
        }

        /// <summary>
        /// The result keeps x's lot size; for example, volume 300 minus volume 100 at lot size 100
        /// gives volume 200, quantity 2. Negative results are allowed, and Abs removes the sign.
        /// </summary>
        public static Size operator -(Size x, Size y)
        {
            CheckIsValidOperation(x, y);

            if (x.Kind == DomainSizeKind.Stake)
            {
                return FromStake(x.Stake - y.Stake);
            }

            return FromVolume(x.Volume - y.Volume, x.LotSize);
        }

        public static Size operator +(Size x, Size y)
        {
            CheckIsValidOperation(x, y);

            if (x.Kind == DomainSizeKind.Stake)
            {
                return FromStake(x.Stake + y.Stake);
            }

            return FromVolume(x.Volume + y.Volume, x.LotSize);
        }

        /// <summary>
        /// A plain multiplier needs no kind or lot size check, and the lot size is kept.
        /// </summary>
        public static Size operator *(Size size, decimal multiplier)
        {
            if (size.Kind == DomainSizeKind.Stake)
            {
                return FromStake(size.Stake * multiplier);
            }

            return FromVolume(size.Volume * multiplier, size.LotSize);
        }

        public static Size operator *(decimal multiplier, Size size)
        {
            return size * multiplier;
        }

        /// <summary>
        /// Returns a plain ratio; for example, volume 300 over volume 100 gives 3. A zero divisor
        /// throws DivideByZeroException.
        /// </summary>
        public static decimal operator /(Size x, Size y)
        {
            CheckIsValidOperation(x, y);
            if (x.Kind == DomainSizeKind.Stake)
            {
                return x.Stake / y.Stake;
            }
            
            return x.Volume / y.Volume;
        }

        public static bool operator !=(Size x, Size y)
        {
            return !(x == y);
        }

        /// <summary>
        /// Null handling lives here, so two null references are equal and a single null is unequal
        /// without calling Equals.
        /// </summary>
        public static bool operator ==(Size x, Size y)
        {
            if (x is null && y is null)
            {
                return true;
            }

            if (x is null || y is null)
            {
                return false;
            }

            return x.Equals(y);
        }

        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is Size size)
            {
                return Equals(size);
            }

            return false;
        }

        /// <summary>
        /// LotSize is left out, which still gives equal sizes equal hashes because Equals demands
        /// more. The unchecked block lets the multiplications by 397 wrap on overflow.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = Volume.GetHashCode();
                hashCode = (hashCode * 397) ^ Stake.GetHashCode();
                hashCode = (hashCode * 397) ^ (int) Kind;
                return hashCode;
            }
        }

        /// <summary>
        /// Called only by the comparison operators. It compares volume for lot or unit kinds and
        /// stake for stake kind.
        /// </summary>
        private int CompareTo(Size other)
        {
            CheckIsValidOperation(this, other);

            if (Kind != DomainSizeKind.Stake)
            {
                if (Volume > other.Volume)
                {
                    return 1;
                }

                if (Volume < other.Volume)
                {
                    return -1;
                }

                return 0;
            }

            if (Stake > other.Stake)
            {
                return 1;
            }

            if (Stake < other.Stake)
            {
                return -1;
            }

            return 0;
        }

        private static void CheckIsValidOperation(Size x, Size y)
        {
            if (x.Kind != y.Kind)
            {
                throw new InvalidOperationException($"Cannot operate with different kind of sizes");
            }

            if (x.LotSize != y.LotSize)
            {
                throw new InvalidOperationException($"Cannot operate with different lot sizes '{x.LotSize}' and '{y.LotSize}'");
            }
        }

        /// <summary>
        /// Runs the same test as CheckIsValidOperation but returns false instead of throwing.
        /// </summary>
        public static bool AreComparable(Size x, Size y)
        {
            if (x.Kind != y.Kind)
            {
                return false;
            }

            return x.LotSize == y.LotSize;
        }

        public override string ToString()
        {
            if (Kind == DomainSizeKind.Stake)
            {
                return $"{Stake} stakes";
            }
            return $"{Volume} volumes with {LotSize} lot size";
        }
    }
}
