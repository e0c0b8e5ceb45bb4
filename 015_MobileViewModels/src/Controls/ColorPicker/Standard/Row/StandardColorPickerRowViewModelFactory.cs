/*
 * Builds a standard row view model for one palette row, handing it the shared swatch factory so
 * the row can create its five swatches; the InstanceKind.New export gives each importer its own
 * factory.
 */
using Core.Container;
using Mobile.ViewModels.Dialogs.ColorPicker.Standard.Palette;

namespace Mobile.ViewModels.Controls.ColorPicker.Standard.Row;

[Export(InstanceKind.New, typeof(IStandardColorPickerRowViewModelFactory))]
public class StandardColorPickerRowViewModelFactory : IStandardColorPickerRowViewModelFactory
{
    private readonly IColorViewModelFactory _colorViewModelFactory;

    public StandardColorPickerRowViewModelFactory(IColorViewModelFactory colorViewModelFactory)
    {
        _colorViewModelFactory = colorViewModelFactory;
    }

    public IStandardColorPickerRowViewModel Create(IColorPaletteRow colorPaletteRow)
    {
        return new StandardColorPickerRowViewModel(colorPaletteRow, _colorViewModelFactory);
    }
}
