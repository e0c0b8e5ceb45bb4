/*
 * Models one row of five standard swatches and keeps at most one of them selected. When a swatch
 * raises WasSelected, the row clears its other swatches and raises its own WasSelected, which the
 * parent picker uses to clear the other rows. Selection can also be set from outside through
 * TrySelectColor, which goes through the same event path. DeselectAll clears the row and raises
 * nothing, because swatches only signal on true.
 */
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Dialogs.ColorPicker.Standard.Palette;

namespace Mobile.ViewModels.Controls.ColorPicker.Standard.Row;

public class StandardColorPickerRowViewModel : ViewModel, IStandardColorPickerRowViewModel
{
    private readonly IColorViewModel[] _colorViewModels;

    public StandardColorPickerRowViewModel(IColorPaletteRow colorPaletteRow,
                                           IColorViewModelFactory colorViewModelFactory)
    {
        ColorViewModel1 = colorViewModelFactory.Create(colorPaletteRow.Color1);
        ColorViewModel2 = colorViewModelFactory.Create(colorPaletteRow.Color2);
        ColorViewModel3 = colorViewModelFactory.Create(colorPaletteRow.Color3);
        ColorViewModel4 = colorViewModelFactory.Create(colorPaletteRow.Color4);
        ColorViewModel5 = colorViewModelFactory.Create(colorPaletteRow.Color5);

        _colorViewModels = [ColorViewModel1, ColorViewModel2, ColorViewModel3, ColorViewModel4, ColorViewModel5];
        SubscribeToAllViewModels();
    }

    public IColorViewModel ColorViewModel1 { get; }

    public IColorViewModel ColorViewModel2 { get; }

    public IColorViewModel ColorViewModel3 { get; }

    public IColorViewModel ColorViewModel4 { get; }

    public IColorViewModel ColorViewModel5 { get; }

    public event Action<IStandardColorPickerRowViewModel>? WasSelected;

    /// <summary>
    /// Returns false with a null color when no swatch in the row is selected.
    /// </summary>
    public bool TryGetSelectedColor(out Argb? argb)
    {
        argb = _colorViewModels.FirstOrDefault(model => model.IsSelected)?.Argb;
        return argb != null;
    }

    /// <summary>
    /// Selects the first swatch whose color equals the argument exactly. Because handlers are
    /// attached in the constructor, this also clears the row's other swatches and raises
    /// WasSelected.
    /// </summary>
    public bool TrySelectColor(Argb argb)
    {
        IColorViewModel? viewModel = _colorViewModels.FirstOrDefault(model => model.Argb == argb);
        if (viewModel == null)
            return false;

        viewModel.IsSelected = true;
        return true;
    }

    public void DeselectAll()
    {
        foreach (IColorViewModel colorViewModel in _colorViewModels)
            colorViewModel.IsSelected = false;
    }

    private void SubscribeToAllViewModels()
    {
        foreach (IColorViewModel colorViewModel in _colorViewModels)
            colorViewModel.WasSelected += OnColorViewModelWasSelected;
    }

    private void UnsubscribeToAllViewModels()
    {
        foreach (IColorViewModel colorViewModel in _colorViewModels)
            colorViewModel.WasSelected -= OnColorViewModelWasSelected;
    }

    /// <summary>
    /// Every other swatch is set to false, and those changes raise no swatch event, so this handler
    /// runs once per selection.
    /// </summary>
    private void OnColorViewModelWasSelected(IColorViewModel selectedColorViewModel)
    {
        foreach (IColorViewModel colorViewModel in _colorViewModels)
        {
            if (colorViewModel != selectedColorViewModel)
                colorViewModel.IsSelected = false;
        }

        WasSelected.Raise(this);
    }

    public override void Dispose()
    {
        UnsubscribeToAllViewModels();
        _colorViewModels.DisposeAll();

        base.Dispose();
    }
}
