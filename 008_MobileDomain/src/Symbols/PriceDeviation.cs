/*
 * An immutable value that holds one deviation expressed both in pips and as a percentage.
 */
namespace Mobile.Domain.Symbols 
{ 
  public struct PriceDeviation 
  { 
    public decimal PriceDeviationInPips { get; } 
    public decimal PriceDeviationInPercentage { get; } 
    public PriceDeviation(decimal priceDeviationInPips, decimal priceDeviationInPercentage) 
    { 
      PriceDeviationInPips = priceDeviationInPips; 
      PriceDeviationInPercentage = priceDeviationInPercentage; 
    } 
  } 
} 
