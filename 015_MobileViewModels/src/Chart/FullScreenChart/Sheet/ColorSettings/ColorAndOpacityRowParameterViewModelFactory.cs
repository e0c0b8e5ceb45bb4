/*
 * Builds the editor for one chart color parameter: a color row and an opacity slider, combined
 * into a ColorAndOpacityRowParameterViewModel. Both parts are built for the same parameter and
 * share the injected chart color provider. The color row also receives the command factory, the
 * standard palette, the custom color selection service and the color view model factory. Each
 * Create call builds new instances, and ChartColorsParameterViewModel disposes them along with
 * itself.
 */
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.ColorPicker;
using Mobile.ViewModels.Dialogs.ColorPicker.Custom;
using Mobile.ViewModels.Dialogs.ColorPicker.Standard.Palette;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

[Export(InstanceKind.FactoryMethod)]
public sealed class ColorAndOpacityRowParameterViewModelFactory: IColorAndOpacityRowParameterViewModelFactory
{
    private readonly IChartColorProviderForCurrentThemeProvider _chartColorProviderForCurrentThemeProvider;
    private readonly ICustomColorSelectionService _customColorSelectionService;
    private readonly IColorViewModelFactory _drawingSheetSelectableColorViewModelFactory;
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;
    private readonly IStandardColorPaletteProvider _standardColorPaletteProvider;

    public ColorAndOpacityRowParameterViewModelFactory(IMobileRelayCommandFactory mobileRelayCommandFactory, 
        IStandardColorPaletteProvider standardColorPaletteProvider, ICustomColorSelectionService customColorSelectionService, 
        IChartColorProviderForCurrentThemeProvider chartColorProviderForCurrentThemeProvider, IColorViewModelFactory drawingSheetSelectableColorViewModelFactory)
    {
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
        _standardColorPaletteProvider = standardColorPaletteProvider;
        _customColorSelectionService = customColorSelectionService;
        _chartColorProviderForCurrentThemeProvider = chartColorProviderForCurrentThemeProvider;
        _drawingSheetSelectableColorViewModelFactory = drawingSheetSelectableColorViewModelFactory;
    }

    /// <summary>
    /// The slider receives the constant arguments 0 and 100 together with the parameter. It uses
    /// the same color provider instance as the color row, so both halves read the parameter's color
    /// from one source.
    /// </summary>
    public IColorAndOpacityRowParameterViewModel Create(ChartColorParameter colorParameter) =>
        new ColorAndOpacityRowParameterViewModel(
            new ColorRowChartSettingParameterViewModel(colorParameter, _chartColorProviderForCurrentThemeProvider,
                _mobileRelayCommandFactory, _standardColorPaletteProvider, _customColorSelectionService, _drawingSheetSelectableColorViewModelFactory),
            new SliderOpacityChartColorSettingViewModel(colorParameter, 0, 100, _chartColorProviderForCurrentThemeProvider));
}
