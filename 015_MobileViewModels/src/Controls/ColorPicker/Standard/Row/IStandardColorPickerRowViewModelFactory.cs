/*
 * Builds a row view model from one row of the standard color palette.
 */
using Mobile.ViewModels.Dialogs.ColorPicker.Standard.Palette;

namespace Mobile.ViewModels.Controls.ColorPicker.Standard.Row;

public interface IStandardColorPickerRowViewModelFactory
{
    IStandardColorPickerRowViewModel Create(IColorPaletteRow colorPaletteRow);
}
