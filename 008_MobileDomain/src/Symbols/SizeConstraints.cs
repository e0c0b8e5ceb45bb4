/*
 * An immutable minimum, maximum and step for a size, stored as given without checks.
 */
namespace Mobile.Domain.Symbols 
{ 
  public class SizeConstraints : ISizeConstraints 
  { 
    public SizeConstraints(decimal min, decimal max, decimal step) 
    { 
      Min = min; 
      Max = max; 
      Step = step; 
    } 
 
    public decimal Min { get; } 
 
    public decimal Max { get; } 
 
    public decimal Step { get; } 
  } 
} 
