/*
 * Holds a mutable pair of pixel points and raises Updated when the segment changes, so listeners
 * can react. Equality and hashing compare both endpoints by value.
 */
using System;
using Mobile.Domain.Geometry;
using Core.Tools.Extensions;

namespace Mobile.Domain.Drawings.Geometry;

public sealed class Segment : ISegment<PixelCoordinates>
{
    private PixelCoordinates _endPoint;
    private PixelCoordinates _startPoint;

    public Segment(PixelCoordinates startPoint, PixelCoordinates endPoint)
    {
        StartPoint = startPoint;
        EndPoint = endPoint;
    }

    public PixelCoordinates StartPoint {
        get => _startPoint;
        set {
            // Assigning a point equal to the current one returns early, so Updated is not raised.
            if (_startPoint.Equals(value))
            {
                return;
            }

            _startPoint = value;
            Updated.Raise();
        }
    }

    public PixelCoordinates EndPoint {
        get => _endPoint;
        set {
            if (_endPoint.Equals(value))
            {
                return;
            }

            _endPoint = value;
            Updated.Raise();
        }
    }

    /// <summary>
    /// Sets both points and raises Updated once instead of twice. The event is raised even when
    /// neither point changed.
    /// </summary>
    public void SetPoints(PixelCoordinates startPoint, PixelCoordinates endPoint)
    {
        _startPoint = startPoint;
        _endPoint = endPoint;
        Updated.Raise();
    }

    public event Action? Updated;

    private bool Equals(Segment other)
    {
        return _endPoint.Equals(other._endPoint) && _startPoint.Equals(other._startPoint);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is Segment other && Equals(other);
    }

    /// <summary>
    /// Uses the same two fields as Equals, so segments that compare equal also share a hash code.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(_endPoint, _startPoint);
    }
}
