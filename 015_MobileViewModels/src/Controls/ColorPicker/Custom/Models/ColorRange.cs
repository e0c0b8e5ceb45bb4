/*
 * One segment of the scale. Its colour runs from start to end, and MajorPart and MiddlePart name
 * the channels used to find this segment for a colour.
 */
using Core.Tools.System;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models;

public readonly struct ColorRange
{
    public Argb StartArgb { get; }

    public Argb EndArgb { get; }
    
    public ColorPart MajorPart { get; }
    
    public ColorPart MiddlePart { get; }
    
    public ColorRange(Argb startArgb, Argb endArgb, ColorPart majorPart, ColorPart middlePart)
    {
        StartArgb = startArgb;
        EndArgb = endArgb;
        MajorPart = majorPart;
        MiddlePart = middlePart;
    }
}
