/*
 * Drives the custom color picker: seven editable swatches backed by a saved palette, plus a color
 * area for editing the selected swatch. The constructor restores the palette, selects the swatch
 * matching the current color, and only then subscribes to swatch and color-area events. After
 * that, picking a swatch pushes its color into the color area, and editing in the color area
 * writes back into the selected swatch; both paths raise CurrentColorChanged. PersistPalette saves
 * the seven swatch colors in slot order so the next restore sees the edited palette.
 */
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.ColorPicker.Custom.ColorArea;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Palette;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom;

[Export(InstanceKind.OwnedBy, typeof(ICustomColorPickerViewModel))]
public class CustomColorPickerViewModel : ViewModel, ICustomColorPickerViewModel
{
    private readonly IColorArea _colorArea;
    private readonly IColorViewModel[] _colorViewModels;
    private readonly ICustomColorsPaletteService _customColorsPaletteService;
    private readonly Argb? _defaultColor;

    public CustomColorPickerViewModel(ColorPickerViewModelParameters parameters,
                                      IColorAreaFactory colorAreaFactory,
                                      IColorAreaViewModelFactory colorAreaViewModelFactory,
                                      IColorViewModelFactory colorViewModelFactory,
                                      ICustomColorsPaletteService customColorsPaletteService)
    {
        _customColorsPaletteService = customColorsPaletteService;

        _colorArea = colorAreaFactory.Create();
        ColorAreaViewModel = colorAreaViewModelFactory.Create(_colorArea);

        // If the current color is not already saved, the restored palette puts it in slot 1 and
        // shifts the saved colors down, so the lookup below finds it there.
        customColorsPaletteService.RestorePalette(parameters.CurrentColor, out ColorPalette colorPalette);

        _defaultColor = parameters.DefaultColor;

        ColorViewModel1 = colorViewModelFactory.Create(colorPalette.Color1);
        ColorViewModel2 = colorViewModelFactory.Create(colorPalette.Color2);
        ColorViewModel3 = colorViewModelFactory.Create(colorPalette.Color3);
        ColorViewModel4 = colorViewModelFactory.Create(colorPalette.Color4);
        ColorViewModel5 = colorViewModelFactory.Create(colorPalette.Color5);
        ColorViewModel6 = colorViewModelFactory.Create(colorPalette.Color6);
        ColorViewModel7 = colorViewModelFactory.Create(colorPalette.Color7);

        _colorViewModels =
            [ColorViewModel1, ColorViewModel2, ColorViewModel3, ColorViewModel4, ColorViewModel5, ColorViewModel6, ColorViewModel7];

        // Falls back to the first swatch when the current color is null or matches no swatch.
        IColorViewModel currentViewModel =
            _colorViewModels.FirstOrDefault(model => model.Argb == parameters.CurrentColor) ?? ColorViewModel1;

        // Setting the flag raises WasSelected, but no handler is attached yet, so the color area
        // is reset explicitly on the next line. Subscribing only afterwards also keeps these
        // startup changes from running this object's handlers.
        currentViewModel.IsSelected = true;
        ColorAreaViewModel.ResetCurrentColor(currentViewModel.Argb);

        SubscribeToAllRecentColorViewModels();
        _colorArea.CurrentColorChanged += OnColorAreaCurrentColorChanged;
    }

    public IColorViewModel ColorViewModel1 { get; }

    public IColorViewModel ColorViewModel2 { get; }

    public IColorViewModel ColorViewModel3 { get; }

    public IColorViewModel ColorViewModel4 { get; }

    public IColorViewModel ColorViewModel5 { get; }

    public IColorViewModel ColorViewModel6 { get; }

    public IColorViewModel ColorViewModel7 { get; }

    public IColorAreaViewModel ColorAreaViewModel { get; }

    /// <summary>
    /// Does nothing without a default color or a selected swatch. Otherwise it overwrites the
    /// selected slot's color, so a later PersistPalette saves the default in that slot.
    /// </summary>
    public void ResetSelectedColorToDefault()
    {
        if (_defaultColor == null)
            return;

        IColorViewModel? selectedColorViewModel = _colorViewModels.FirstOrDefault(model => model.IsSelected);
        if (selectedColorViewModel == null)
            return;

        selectedColorViewModel.Argb = _defaultColor.Value;
        ColorAreaViewModel.ResetCurrentColor(_defaultColor.Value);
        CurrentColorChanged.Raise(_defaultColor.Value);
    }

    public void PersistPalette()
    {
        ColorPalette colorPalette = new(ColorViewModel1.Argb,
                                        ColorViewModel2.Argb,
                                        ColorViewModel3.Argb,
                                        ColorViewModel4.Argb,
                                        ColorViewModel5.Argb,
                                        ColorViewModel6.Argb,
                                        ColorViewModel7.Argb);

        _customColorsPaletteService.PersistPalette(colorPalette);
    }

    public event Action<Argb>? CurrentColorChanged;

    /// <summary>
    /// Edits in the color area overwrite the selected swatch's own color, so the palette slot
    /// itself changes, not just the reported color.
    /// </summary>
    private void OnColorAreaCurrentColorChanged()
    {
        IColorViewModel? selectedColorViewModel = _colorViewModels.FirstOrDefault(model => model.IsSelected);
        if (selectedColorViewModel == null)
            return;

        selectedColorViewModel.Argb = _colorArea.CurrentArgb;
        CurrentColorChanged.Raise(_colorArea.CurrentArgb);
    }

    private void SubscribeToAllRecentColorViewModels()
    {
        foreach (IColorViewModel colorViewModel in _colorViewModels)
            colorViewModel.WasSelected += OnViewModelWasSelected;
    }

    private void UnsubscribeFromAllRecentColorViewModels()
    {
        foreach (IColorViewModel colorViewModel in _colorViewModels)
            colorViewModel.WasSelected -= OnViewModelWasSelected;
    }

    /// <summary>
    /// Only swatches that are still selected are cleared, and clearing raises no further
    /// WasSelected, so the loop does not recurse; the color area then takes the newly selected
    /// swatch's color.
    /// </summary>
    private void OnViewModelWasSelected(IColorViewModel selectedViewModel)
    {
        foreach (IColorViewModel colorViewModel in _colorViewModels)
        {
            if (colorViewModel != selectedViewModel && colorViewModel.IsSelected)
                colorViewModel.IsSelected = false;
        }

        ColorAreaViewModel.ResetCurrentColor(selectedViewModel.Argb);
        CurrentColorChanged.Raise(selectedViewModel.Argb);
    }

    /// <summary>
    /// Handlers are detached before the swatches and the color area view model are disposed, so no
    /// event reaches this object during teardown.
    /// </summary>
    public override void Dispose()
    {
        _colorArea.CurrentColorChanged -= OnColorAreaCurrentColorChanged;

        UnsubscribeFromAllRecentColorViewModels();
        _colorViewModels.DisposeAll();

        ColorAreaViewModel.Dispose();

        base.Dispose();
    }
}
