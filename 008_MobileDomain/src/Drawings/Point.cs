/*
 * Holds a mutable price and time pair; either value may be null, and the parameterless constructor
 * leaves both null.
 */
namespace Mobile.Domain.Drawings;

public sealed class Point : IPoint
{
  public Point()
  {
  }
  
  public Point(double? price, DateTime? dateTime)
  {
    Price = price;
    DateTime = dateTime;
  }
  
  public double? Price { get; set; }

  public DateTime? DateTime { get; set; }
}
