namespace Mobile.Domain.Drawings.Geometry;

/// <summary>
/// Represents a segment divided by a start point and an endpoint
/// </summary>
/// <typeparam name="T"></typeparam>
public interface ISegment<out T>
{
    /// <summary>
    /// Start point 
    /// </summary>
    T StartPoint { get; }
                
    /// <summary>
    /// End point 
    /// </summary>
    T EndPoint { get; }
}
