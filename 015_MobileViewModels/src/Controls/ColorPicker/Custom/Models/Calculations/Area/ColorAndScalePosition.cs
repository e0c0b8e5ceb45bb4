/*
 * Result of converting a colour back into picker state: the scale position, the area point with X
 * toward the main colour and Y toward black, and the main colour at that scale position.
 */
using Core.Tools.Chart;
using Core.Tools.System;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Area;

public class ColorAndScalePosition
{
    public ColorAndScalePosition(Argb mainArgb, double colorScalePosition, Point colorAreaPosition)
    {
        MainArgb = mainArgb;
        ColorScalePosition = colorScalePosition;
        ColorAreaPosition = colorAreaPosition;
    }

    public Argb MainArgb { get; }
    
    public double ColorScalePosition { get; }
    
    public Point ColorAreaPosition { get; }
}
