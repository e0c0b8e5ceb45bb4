/*
 * Holds a symbol's price precision as a count of decimal places and a pip position. The
 * constructor derives the pip size, the minimum price step and a fixed format string from them
 * once. Prices are then formatted and rounded with these values, and two instances count as equal
 * when both numbers match.
 */
using System; 
using System.Diagnostics; 
using System.Globalization; 
 
namespace Mobile.Domain.Symbols 
{ 
  [DebuggerDisplay("{Digits} {PipPosition}")] 
  public sealed class DigitsInfo 
  { 
    private readonly string _format; 
 
    public DigitsInfo(int digits, int pipPosition) 
    { 
      Digits = digits; 
      PipPosition = pipPosition; 
      // For 5 digits and pip position 4 this gives PipSize 0.0001 and MinimumChange 0.00001. The
      // powers are taken in double and cast to decimal.
      PipSize = (decimal)Math.Pow(10.0, checked(0 - PipPosition)); 
      MinimumChange = (decimal)Math.Pow(10.0, checked(0 - digits)); 
      // Any negative digit count uses general format. RoundPrice likewise leaves prices as they
      // are when Digits is -1.
      _format = Digits >= 0 ? ("F" + digits) : "G"; 
    } 
 
    public int Digits { get; } 
 
    public int PipPosition { get; } 
 
    public decimal PipSize { get; } 
 
    public decimal MinimumChange { get; } 
 
    /// <summary>
    /// With 5 digits and pip position 4 this is 1.
    /// </summary>
    public int PointDigits => checked(Digits - PipPosition); 
 
    public string FormatPrice(decimal value) => value.ToString(_format, CultureInfo.InvariantCulture); 
 
    public decimal RoundPrice(decimal price) => Digits == -1 ? price : Math.Round(price, Digits); 
 
    public decimal? RoundPrice(decimal? price) => price != null ? RoundPrice(price.Value) : (decimal?)null; 
 
    public override string ToString() => $"{Digits} {PipPosition}"; 
 
    public bool Equals(DigitsInfo other) 
    { 
      if (ReferenceEquals(null, other)) 
      { 
        return false; 
      } 
 
      if (ReferenceEquals(this, other)) 
      { 
        return true; 
      } 
 
      return other.Digits == Digits && other.PipPosition == PipPosition; 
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
 
      if (obj.GetType() != typeof(DigitsInfo)) 
      { 
        return false; 
      } 
 
      return Equals((DigitsInfo)obj); 
    } 
 
    public override int GetHashCode() 
    { 
      return Digits * 397 ^ PipPosition; 
    } 
 
    public static bool operator ==(DigitsInfo left, DigitsInfo right) 
    { 
      if (ReferenceEquals(left, null)) 
      { 
        return ReferenceEquals(right, null); 
      } 
 
      return left.Equals(right); 
    } 
 
    public static bool operator !=(DigitsInfo left, DigitsInfo right) 
    { 
      return !(left == right); 
    } 
  } 
} 
