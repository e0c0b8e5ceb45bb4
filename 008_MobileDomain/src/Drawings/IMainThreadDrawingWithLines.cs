/*
 * Line styling for drawings: dash, width and color are read-only, and each has a method that sets
 * it on the drawing together with its levels.
 */
using Core.Tools.System;

namespace Mobile.Domain.Drawings
{
    public interface IMainThreadDrawingWithLines : IMainThreadDrawingWithOpacity
    {
        int LineDash { get; }
        int LineWidth { get; }
        Argb Argb { get; } //should be set only through SetArgbIncludingLevels() method
        void SetArgbIncludingLevels(Argb argb);
        void SetLineDashIncludingLevels(int lineDash);
        void SetLineWidthIncludingLevels(int lineWidth);
    }
}
