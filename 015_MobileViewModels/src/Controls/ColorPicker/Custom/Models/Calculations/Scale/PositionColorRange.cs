/*
 * Pairs a scale range with where it starts on the 0..1 scale, which is its index divided by the
 * range count; for example, index 2 of six gives 0.333.
 */
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.ColorParts;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Scale;

public class PositionColorRange
{
    public PositionColorRange(double position, ColorRange colorRange)
    {
        Position = position;
        ColorRange = colorRange;
    }

    public double Position { get; }
    
    public ColorRange ColorRange { get; }
}
