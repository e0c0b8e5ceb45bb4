/*
 * Custom color picker with seven color slots, a color area, and a CurrentColorChanged event that
 * carries the new Argb.
 */
using Core.Tools.System;
using Mobile.ViewModels.Controls.ColorPicker.Custom.ColorArea;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom;

public interface ICustomColorPickerViewModel : IDisposable
{
    IColorViewModel ColorViewModel1 { get; }
    IColorViewModel ColorViewModel2 { get; }
    IColorViewModel ColorViewModel3 { get; }
    IColorViewModel ColorViewModel4 { get; }
    IColorViewModel ColorViewModel5 { get; }
    IColorViewModel ColorViewModel6 { get; }
    IColorViewModel ColorViewModel7 { get; }
    IColorAreaViewModel ColorAreaViewModel { get; }
    void ResetSelectedColorToDefault();
    void PersistPalette();
    /// <summary>
    /// The event passes the color itself, so handlers do not need to read it back from the view
    /// model.
    /// </summary>
    event Action<Argb> CurrentColorChanged;
}
