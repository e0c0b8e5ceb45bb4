/*
 * Holds a day count that the constructor checks lies between 0 and 100 inclusive. Any value
 * outside that range throws ArgumentOutOfRangeException, and the count is read-only afterwards.
 */
using System; 
 
namespace Mobile.Domain.Symbols 
{ 
  public class GracePeriod 
  { 
    private const int MinValue = 0; 
    private const int MaxValue = 100; 
 
    public GracePeriod(int skipRollowerDays) 
    { 
      if (skipRollowerDays < MinValue || skipRollowerDays > MaxValue) 
      { 
        throw new ArgumentOutOfRangeException($"{nameof(skipRollowerDays)} supported only from {MinValue} to {MaxValue}"); 
      } 
 
      SkipRollowerDays = skipRollowerDays; 
    } 
 
    public int SkipRollowerDays { get; } 
  } 
} 
