namespace Core.Tools.System;

/// <summary>
/// A colour as alpha, red, green and blue bytes. Equal when all four components are equal.
/// </summary>
public readonly record struct Argb(byte A, byte R, byte G, byte B)
{
    public static Argb From(byte a, byte r, byte g, byte b) => new(a, r, g, b);

    public Argb WithAlpha(byte alpha) => this with { A = alpha };

    public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
}
