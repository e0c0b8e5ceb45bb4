/*
 * Contract that creates the combined colour and opacity editor row for a single chart colour
 * parameter, the kind of row each colour parameter view model exposes.
 */
using Mobile.ViewModels.Dialogs.ColorPicker.Custom;
using Core.Container;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.ColorPicker;
using Mobile.ViewModels.Dialogs.ColorPicker.Standard.Palette;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

public interface IColorAndOpacityRowParameterViewModelFactory
{
    IColorAndOpacityRowParameterViewModel Create(ChartColorParameter colorParameter);
}
