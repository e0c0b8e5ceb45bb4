/*
 * Records carrying the drawing type that CreatePrototype switches on; the general record rejects
 * out-of-range types.
 */
using System;

namespace Mobile.Domain.Drawings;

public abstract record DrawingInfoBase
{
    protected DrawingInfoBase(DrawingType drawingType)
    {
        DrawingType = drawingType;
    }

    public DrawingType DrawingType { get; }
}

public record DrawingInfoGeneral : DrawingInfoBase
{
    public DrawingInfoGeneral(DrawingType drawingType) : base(drawingType)
    {
        // Accepts only values 0 through 28 inclusive.
        if (drawingType < 0 || drawingType > (DrawingType)28)
        {
            throw new InvalidCastException($"Invalid drawing type: {drawingType}.");
        }
    }
}
