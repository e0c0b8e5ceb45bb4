/*
 * An immutable pair of volume and leverage; Clone builds a new instance with the same two values.
 */
namespace Mobile.Domain.Symbols 
{ 
  public class DynamicLeverageTier 
  { 
    public DynamicLeverageTier(decimal volume, decimal leverage) 
    { 
      Volume = volume; 
      Leverage = leverage; 
    } 
 
    public decimal Volume { get; } 
 
    public decimal Leverage { get; } 
 
    public DynamicLeverageTier Clone() => new DynamicLeverageTier(Volume, Leverage); 
  } 
} 
