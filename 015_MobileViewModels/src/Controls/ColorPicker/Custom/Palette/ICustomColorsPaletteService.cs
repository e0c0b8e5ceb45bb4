/*
 * Restores a palette through an out parameter, given an optional current color, and persists a
 * palette.
 */
using Core.Tools.System;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Palette;

public interface ICustomColorsPaletteService
{
    void RestorePalette(in Argb? currentColor, out ColorPalette palette);
    void PersistPalette(in ColorPalette palette);
}
