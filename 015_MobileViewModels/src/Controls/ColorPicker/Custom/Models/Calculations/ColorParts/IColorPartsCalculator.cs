/*
 * Orders the color parts of an Argb and reads one red, green or blue component as a byte.
 */
using Core.Tools.System;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.ColorParts;

public interface IColorPartsCalculator
{
    SortedColorParts SortColorParts(Argb argb);
    byte GetColorPart(in Argb argb, in ColorPart part);
}
