/*
 * A price value tied to its digits info and rounded through that info when it is built, with
 * arithmetic, comparison and pip helpers. Binary operators keep whichever digits info has more
 * digits. The nullable overloads give null or false when either side is null.
 */
namespace Mobile.Domain.Symbols.Quotes;

public readonly partial struct Quote(DigitsInfo digits, decimal value) : IComparable<Quote>, IComparable, IEquatable<Quote>
{
    public DigitsInfo DigitsInfo { get; } = digits;
    /// <summary>
    /// Every result of +, -, Average and AddPips passes through this rounding again, because each
    /// one builds a new Quote.
    /// </summary>
    public decimal Value { get; } = digits.RoundPrice(value);

    /// <summary>
    /// Example: a 5-digit left and a 3-digit right keep the 5-digit info, so 1.23456 minus 1.234 is
    /// rounded by five-digit rules rather than three-digit rules.
    /// </summary>
    public static Quote operator -(Quote left, Quote right)
        => new(left.DigitsInfo.Digits >= right.DigitsInfo.Digits ? left.DigitsInfo : right.DigitsInfo, left.Value - right.Value);

    public static Quote? operator -(Quote? left, Quote? right)
    {
        if (left != null && right != null)
        {
            // left.Value here is the inner Quote, so the non-nullable operator above does the
            // work.
            return left.Value - right.Value;
        }

        return null;
    }

    public static Quote operator -(Quote left, decimal right) => new(left.DigitsInfo, left.Value - right);
    public static Quote operator +(Quote left, decimal right) => new(left.DigitsInfo, left.Value + right);

    public static Quote? operator +(Quote? left, Quote? right)
    {
        if (left != null && right != null)
        {
            return left.Value + right.Value;
        }

        return null;
    }

    public static Quote operator +(Quote left, Quote right)
        => new(left.DigitsInfo.Digits >= right.DigitsInfo.Digits ? left.DigitsInfo : right.DigitsInfo, left.Value + right.Value);

    /// <summary>
    /// The nullable comparisons return false when either side is null, so both a &gt; b and a &lt;=
    /// b can be false together.
    /// </summary>
    public static bool operator >(Quote? left, Quote? right) => left != null && right != null && left.Value > right.Value;
    public static bool operator >(Quote left, Quote right) => left.Value > right.Value;
    public static bool operator <(Quote left, Quote right) => left.Value < right.Value;
    public static bool operator <(Quote? left, Quote? right) => left != null && right != null && left.Value < right.Value;
    public static bool operator <=(Quote left, Quote right) => left.Value <= right.Value;
    public static bool operator <=(Quote? left, Quote? right) => left != null && right != null && left.Value <= right.Value;
    public static bool operator >=(Quote left, Quote right) => left.Value >= right.Value;
    public static bool operator >=(Quote? left, Quote? right) => left != null && right != null && left.Value >= right.Value;
    /// <summary>
    /// Equality boxes both sides. Two nulls are equal and one null is not; otherwise both
    /// DigitsInfo and Value must match.
    /// </summary>
    public static bool operator ==(Quote? left, Quote? right) => Equals(left, right);
    public static bool operator !=(Quote? left, Quote? right) => !Equals(left, right);

    /// <summary>
    /// Uses the first quote's digits and the to-even midpoint rule of Math.Round. For example,
    /// (1.12345 + 1.12350) / 2 = 1.123475, which becomes 1.12348 at five digits.
    /// </summary>
    public static Quote Average(Quote first, Quote second)
    {
        var digitsInfo = first.DigitsInfo;
        var value = Math.Round((first.Value + second.Value) / 2, digitsInfo.Digits);

        return new Quote(digitsInfo, value);
    }

    public static Quote? Average(Quote? first, Quote? second)
    {
        if (first != null && second != null)
        {
            return Average(first.Value, second.Value);
        }

        return null;
    }

    /// <summary>
    /// Converts the whole price to pips by dividing by the pip size.
    /// </summary>
    public decimal ToPips() => Value / DigitsInfo.PipSize;
    public Quote AddPips(int pipsCount) => new(DigitsInfo, Value + pipsCount * DigitsInfo.PipSize);
    public Quote AddPips(decimal pips) => new(DigitsInfo, Value + pips * DigitsInfo.PipSize);

    public Quote? AddPips(decimal? pips)
    {
        if (pips is null)
        {
            return null;
        }

        return AddPips(pips.Value);
    }

    public int CompareTo(Quote other) => Value.CompareTo(other.Value);
    public bool Equals(Quote other) => Equals(other.DigitsInfo, DigitsInfo) && other.Value == Value;

    public override bool Equals(object obj)
    {
        if (obj is Quote objQuote)
        {
            return Equals(objQuote);
        }

        return false;
    }

    /// <summary>
    /// A default Quote never runs the constructor, so its DigitsInfo is null. Hashing then uses 0
    /// for it, and GetFormattedPrice returns an empty string.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            return ((DigitsInfo?.GetHashCode() ?? 0) * 397) ^ Value.GetHashCode();
        }
    }

    public override string ToString() => GetFormattedPrice();

    public string GetFormattedPrice() => DigitsInfo?.FormatPrice(Value) ?? string.Empty;

    /// <summary>
    /// Requires an argument of exactly type Quote; null or any other type throws instead of being
    /// ordered.
    /// </summary>
    int IComparable.CompareTo(object other)
    {
        if (other == null)
        {
            throw new ArgumentNullException(nameof(other));
        }

        if (other.GetType() != typeof(Quote))
        {
            throw new ArgumentException("Argument must be instance of Quote", nameof(other));
        }

        return CompareTo((Quote)other);
    }
}
