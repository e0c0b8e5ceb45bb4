/*
 * Builds the default hue scale: six ranges running red, yellow, green, cyan, blue, magenta and
 * back to red, each changing a single channel. Each range covers 1/6 of the scale.
 */
using Core.Container;
using Core.Tools.System;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models;

/// <summary>
/// The six major and middle pairs are all the ordered pairs of distinct channels, so every sorted
/// colour finds a range. Each range start also has its major channel at 255 and its minor channel
/// at 0.
/// </summary>
[Export(typeof(IColorScaleFactory))]
public class ColorScaleFactory : IColorScaleFactory
{
    // @formatter:off
    public IColorScale Create() => new ColorScale(new[]
    {
        new ColorRange(startArgb: Argb.From(a: 255, r: 255, g: 0,   b: 0),     endArgb: Argb.From(a: 255, r: 255, g: 255, b: 0),     ColorPart.Red,   ColorPart.Green),
        new ColorRange(startArgb: Argb.From(a: 255, r: 255, g: 255, b: 0),     endArgb: Argb.From(a: 255, r: 0,   g: 255, b: 0),     ColorPart.Green, ColorPart.Red),
        new ColorRange(startArgb: Argb.From(a: 255, r: 0,   g: 255, b: 0),     endArgb: Argb.From(a: 255, r: 0,   g: 255, b: 255), ColorPart.Green, ColorPart.Blue),
        new ColorRange(startArgb: Argb.From(a: 255, r: 0,   g: 255, b: 255), endArgb: Argb.From(a: 255, r: 0,   g: 0,   b: 255), ColorPart.Blue,  ColorPart.Green),
        new ColorRange(startArgb: Argb.From(a: 255, r: 0,   g: 0,   b: 255),   endArgb: Argb.From(a: 255, r: 255, g: 0,   b: 255), ColorPart.Blue,  ColorPart.Red),
        new ColorRange(startArgb: Argb.From(a: 255, r: 255, g: 0,   b: 255),   endArgb: Argb.From(a: 255, r: 255, g: 0,   b: 0),   ColorPart.Red,   ColorPart.Blue)
    });
    // @formatter:on
}
