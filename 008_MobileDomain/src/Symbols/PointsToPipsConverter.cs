/*
 * Converts between points and pips by scaling with ten to the power of the difference between
 * digits and pip position. With 5 digits and pip position 4, 10 points become 1 pip and 1 pip
 * becomes 10 points.
 */
using System; 
using Core.Container; 
 
namespace Mobile.Domain.Symbols 
{ 
  [Export(typeof(IPointsToPipsConverter))] 
  public class PointsToPipsConverter : IPointsToPipsConverter 
  { 
    public virtual decimal PointsToPips(DigitsInfo digitsInfo, decimal points) 
    { 
      return points * (decimal)Math.Pow(10.0, checked(digitsInfo.PipPosition - digitsInfo.Digits)); 
    } 
 
    public decimal PipsToPoints(DigitsInfo digitsInfo, decimal pips) 
    { 
      return pips * (decimal)Math.Pow(10.0, checked(digitsInfo.Digits - digitsInfo.PipPosition)); 
    } 
  } 
} 
