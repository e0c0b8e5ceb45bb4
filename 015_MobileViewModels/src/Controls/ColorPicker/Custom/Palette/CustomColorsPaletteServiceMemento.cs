/*
 * Persisted custom colors; an empty list restores as seven white slots.
 */
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Palette;

public class CustomColorsPaletteServiceMemento : IRootMemento
{
    public List<ColorMemento> Colors { get; set; } = new();
}
