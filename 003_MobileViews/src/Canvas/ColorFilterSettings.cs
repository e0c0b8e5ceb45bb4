/*
 * Pairs a colour with a Porter-Duff mode as an immutable value that PaintKey compares and hashes
 * along with its other fields. Equality checks both members. The default instance leaves both
 * null, while a constructed one sets both.
 */
using Core.Tools.System;

namespace Mobile.Views.Canvas;

public readonly struct ColorFilterSettings : IEquatable<ColorFilterSettings>
{
    public ColorFilterSettings(Argb argb, PorterDuffMode porterDuffMode)
    {
        Argb = argb;
        PorterDuffMode = porterDuffMode;
    }

    public Argb? Argb { get; }
    public PorterDuffMode? PorterDuffMode { get; }

    public bool Equals(ColorFilterSettings other)
    {
        return PorterDuffMode == other.PorterDuffMode && Argb == other.Argb;
    }

    public override bool Equals(object? obj)
    {
        return obj is ColorFilterSettings other && Equals(other);
    }

    public override int GetHashCode()
    {
        // Only the mode is hashed, so equal values still hash alike. Colours that differ under one
        // mode share a hash.
        return PorterDuffMode.GetHashCode();
    }

    public static bool operator ==(ColorFilterSettings left, ColorFilterSettings right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(ColorFilterSettings left, ColorFilterSettings right)
    {
        return !left.Equals(right);
    }
}
