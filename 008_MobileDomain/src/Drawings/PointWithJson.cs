/*
 * Exposes a DrawingPointJson as an IPoint, converting the price with ToNullableDouble and
 * ToNullableDecimal and passing the date through unchanged. Both setters skip the write when the
 * JSON already holds an equal value.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Domain.Drawings;

public class PointWithJson(DrawingPointJson json) : IPoint
{
  public double? Price
  {
    get => json.Price.ToNullableDouble();
    set
    {
      // The comparison is made after conversion, so a double that converts to the stored value
      // leaves the JSON untouched.
      var newValue = value.ToNullableDecimal();

      if (json.Price == newValue)
      {
        return;
      }
      
      json.Price = newValue;
    }
  }

  public DateTime? DateTime
  {
    get => json.Date;
    set
    {
      var newValue = value;
      
      if (json.Date == newValue)
      {
        return;
      }
      
      json.Date = value;
    }
  }
}
