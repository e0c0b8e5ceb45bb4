/*
 * Result of the forward calculation: the pure scale colour at the scale position and the shaded
 * colour picked in the area.
 */
using Core.Tools.System;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Area;

public class MainAndCurrentColors
{
    public MainAndCurrentColors(Argb mainArgb, Argb currentArgb)
    {
        MainArgb = mainArgb;
        CurrentArgb = currentArgb;
    }

    public Argb MainArgb { get; }
    
    public Argb CurrentArgb { get; }
}
