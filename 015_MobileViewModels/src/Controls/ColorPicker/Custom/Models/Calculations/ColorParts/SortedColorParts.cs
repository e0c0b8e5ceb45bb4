/*
 * The channels ranked by value: Major is the largest and Minor the smallest, with ties ordered
 * red, green, blue by ColorPartsCalculator.
 */
using Core.Tools.System;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.ColorParts;

public readonly struct SortedColorParts
{
    public ColorPart Major { get; }
    
    public ColorPart Middle { get; }
    
    public ColorPart Minor { get; }

    public SortedColorParts(ColorPart major, ColorPart middle, ColorPart minor)
    {
        Major = major;
        Middle = middle;
        Minor = minor;
    }
}
