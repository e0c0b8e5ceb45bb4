/*
 * Drives the standard color picker: five rows built from the fixed palette, with a single
 * selection kept across all of them. The constructor builds the rows, applies the initial
 * selection, and then subscribes to row events. From then on, any row reporting a selection makes
 * every other row deselect. GetSelectedColor reads the result by asking each row in turn.
 */
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.ColorPicker.Standard.Row;
using Mobile.ViewModels.Dialogs.ColorPicker.Standard.Palette;

namespace Mobile.ViewModels.Controls.ColorPicker.Standard;

[Export(InstanceKind.OwnedBy, typeof(IStandardColorPickerViewModel))]
public class StandardColorPickerViewModel : ViewModel, IStandardColorPickerViewModel
{
    private readonly IStandardColorPickerRowViewModel[] _rowViewModels;
    public StandardColorPickerViewModel(ColorPickerViewModelParameters colorPickerViewModelParameters,
                                        IStandardColorPaletteProvider colorPaletteProvider,
                                        IStandardColorPickerRowViewModelFactory standardColorPickerRowViewModelFactory)
    {
        // The palette is fetched once here; its rows are not refreshed later.
        IColorPalette colorPalette = colorPaletteProvider.GetColorPalette();

        RowViewModel1 = standardColorPickerRowViewModelFactory.Create(colorPalette.Row1);
        RowViewModel2 = standardColorPickerRowViewModelFactory.Create(colorPalette.Row2);
        RowViewModel3 = standardColorPickerRowViewModelFactory.Create(colorPalette.Row3);
        RowViewModel4 = standardColorPickerRowViewModelFactory.Create(colorPalette.Row4);
        RowViewModel5 = standardColorPickerRowViewModelFactory.Create(colorPalette.Row5);

        _rowViewModels = [RowViewModel1, RowViewModel2, RowViewModel3, RowViewModel4, RowViewModel5];
        // Runs before subscribing, so rows raising WasSelected during setup are not handled here;
        // nothing else is selected yet, so no cross-row clearing is needed.
        InitializeSelectedColor(colorPickerViewModelParameters);
        SubscribeToAllViewModels();
    }

    public IStandardColorPickerRowViewModel RowViewModel1 { get; }

    public IStandardColorPickerRowViewModel RowViewModel2 { get; }

    public IStandardColorPickerRowViewModel RowViewModel3 { get; }

    public IStandardColorPickerRowViewModel RowViewModel4 { get; }

    public IStandardColorPickerRowViewModel RowViewModel5 { get; }

    /// <summary>
    /// Returns the first selection found, scanning rows 1 to 5, or null when nothing is selected.
    /// </summary>
    public Argb? GetSelectedColor()
    {
        foreach (IStandardColorPickerRowViewModel model in _rowViewModels)
        {
            if (model.TryGetSelectedColor(out Argb? argb))
                return argb;
        }

        return null;
    }

    private void SubscribeToAllViewModels()
    {
        foreach (IStandardColorPickerRowViewModel standardColorPickerRowViewModel in _rowViewModels)
            standardColorPickerRowViewModel.WasSelected += OnRowViewModelWasSelected;
    }

    private void UnsubscribeToAllViewModels()
    {
        foreach (IStandardColorPickerRowViewModel standardColorPickerRowViewModel in _rowViewModels)
            standardColorPickerRowViewModel.WasSelected -= OnRowViewModelWasSelected;
    }

    /// <summary>
    /// DeselectAll on the other rows raises no row event, so selecting one swatch causes a single
    /// pass over the rows.
    /// </summary>
    private void OnRowViewModelWasSelected(IStandardColorPickerRowViewModel selectedViewModel)
    {
        foreach (IStandardColorPickerRowViewModel standardColorPickerRowViewModel in _rowViewModels)
        {
            if (standardColorPickerRowViewModel != selectedViewModel)
                standardColorPickerRowViewModel.DeselectAll();
        }
    }

    /// <summary>
    /// Selects the first exact match for the current color. When the color is null or matches none
    /// of the twenty-five, the first swatch of the first row is selected instead.
    /// </summary>
    private void InitializeSelectedColor(ColorPickerViewModelParameters colorPickerViewModelParameters)
    {
        bool colorSelected = false;
        if (colorPickerViewModelParameters.CurrentColor != null)
            colorSelected = TrySelectColor(colorPickerViewModelParameters.CurrentColor.Value);

        if (!colorSelected)
            RowViewModel1.ColorViewModel1.IsSelected = true;
    }

    private bool TrySelectColor(Argb argb)
    {
        foreach (IStandardColorPickerRowViewModel viewModel in _rowViewModels)
        {
            if (viewModel.TrySelectColor(argb))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Detaching first means no row event reaches this object while the rows tear down.
    /// </summary>
    public override void Dispose()
    {
        UnsubscribeToAllViewModels();
        _rowViewModels.DisposeAll();

        base.Dispose();
    }
}
