namespace Mobile.Domain.Drawings;

/// <summary>
/// Turns a two-point drawing a quarter turn inside the box its points span. The points sit on
/// opposite corners of that box; each one moves to the next corner in the given direction, so the
/// drawing keeps its box and swaps to the other diagonal (an uptrend becomes a downtrend).
/// </summary>
public static class RotationDirectionExtensions
{
  public static (IPoint Start, IPoint End) Rotate(this RotationDirection rotationDirection, IPoint start, IPoint end)
  {
    // With a coordinate missing there is no box yet, so the points come back unchanged.
    if (start.DateTime is not { } startTime || start.Price is not { } startPrice ||
        end.DateTime is not { } endTime || end.Price is not { } endPrice)
    {
      return (new Point(start.Price, start.DateTime), new Point(end.Price, end.DateTime));
    }

    var left = startTime <= endTime ? startTime : endTime;
    var right = startTime <= endTime ? endTime : startTime;
    var bottom = Math.Min(startPrice, endPrice);
    var top = Math.Max(startPrice, endPrice);

    // A flat or upright line spans no box to turn inside, so it is left as it is.
    if (left == right || bottom == top)
    {
      return (new Point(start.Price, start.DateTime), new Point(end.Price, end.DateTime));
    }

    return (RotateCorner(start), RotateCorner(end));

    IPoint RotateCorner(IPoint point)
    {
      // Corner as (x, y): x is 0 on the left edge and 1 on the right, y is 0 at the bottom and 1
      // at the top. A quarter turn clockwise maps (x, y) to (y, 1 - x); counterclockwise to
      // (1 - y, x).
      var x = point.DateTime == right ? 1 : 0;
      var y = point.Price == top ? 1 : 0;

      var (newX, newY) = rotationDirection == RotationDirection.Clockwise
        ? (y, 1 - x)
        : (1 - y, x);

      return new Point(newY == 1 ? top : bottom, newX == 1 ? right : left);
    }
  }
}
