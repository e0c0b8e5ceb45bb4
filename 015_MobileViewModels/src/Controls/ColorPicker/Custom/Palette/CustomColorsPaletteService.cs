/*
 * Translates between the stored list of color mementos and the seven-slot palette used by the
 * custom picker. The memento is reached through a Lazy, so it is first resolved when a palette is
 * restored or persisted.
 */
using Core.Container;
using Core.Tools.System;
using Mobile.Domain.Extensions;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Palette;

[Export(InstanceKind.New, typeof(ICustomColorsPaletteService))]
public class CustomColorsPaletteService : ICustomColorsPaletteService
{
    /// <summary>
    /// Fills any slot that the stored list is too short to cover.
    /// </summary>
    private static readonly Argb _white = Argb.From(0xFF, 0xFF, 0xFF, 0xFF);

    private readonly Lazy<CustomColorsPaletteServiceMemento> _customColorsPaletteServiceMementoLazy;

    public CustomColorsPaletteService(Lazy<CustomColorsPaletteServiceMemento> customColorsPaletteServiceMementoLazy)
    {
        _customColorsPaletteServiceMementoLazy = customColorsPaletteServiceMementoLazy;
    }

    public void RestorePalette(in Argb? currentColor, out ColorPalette palette)
    {
        Argb[] colors = _customColorsPaletteServiceMementoLazy.Value.Colors.Select(memento => memento.ToArgb()).ToArray();

        Argb GetColorOrDefault(int index)
        {
            return index < colors.Length ? colors[index] : _white;
        }

        // A null current color, or one already saved, keeps the saved order. Otherwise the current
        // color takes slot 1 and the saved colors shift down one, dropping the seventh saved
        // color. Example: saved A, B, C and current D gives D, A, B, C, white, white, white.
        if (currentColor == null || colors.Contains(currentColor.Value))
        {
            palette = new ColorPalette(GetColorOrDefault(0),
                                       GetColorOrDefault(1),
                                       GetColorOrDefault(2),
                                       GetColorOrDefault(3),
                                       GetColorOrDefault(4),
                                       GetColorOrDefault(5),
                                       GetColorOrDefault(6));
        }
        else
        {
            palette = new ColorPalette(currentColor.Value,
                                       GetColorOrDefault(0),
                                       GetColorOrDefault(1),
                                       GetColorOrDefault(2),
                                       GetColorOrDefault(3),
                                       GetColorOrDefault(4),
                                       GetColorOrDefault(5));
        }
    }

    /// <summary>
    /// Replaces the memento's list with exactly seven entries in slot order, so a later restore
    /// reads them back into the same slots.
    /// </summary>
    public void PersistPalette(in ColorPalette palette)
    {
        CustomColorsPaletteServiceMemento memento = _customColorsPaletteServiceMementoLazy.Value;

        memento.Colors =
        [
            palette.Color1.ToColorMemento(),
            palette.Color2.ToColorMemento(),
            palette.Color3.ToColorMemento(),
            palette.Color4.ToColorMemento(),
            palette.Color5.ToColorMemento(),
            palette.Color6.ToColorMemento(),
            palette.Color7.ToColorMemento()
        ];
    }
}
