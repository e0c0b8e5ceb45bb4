/*
 * Pairs a channel with its byte value, so channels can be sorted by value without losing which is
 * which.
 */
using Core.Tools.System;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.ColorParts;

public readonly struct ColorPartWithValue
{
    public ColorPart ColorPart { get; }
    public byte Value { get; }

    public ColorPartWithValue(ColorPart colorPart, byte value)
    {
        ColorPart = colorPart;
        Value = value;
    }
}
