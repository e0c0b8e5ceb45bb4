/*
 * Connects the base colour row to one parameter of the current theme's configurable colour
 * provider. The base receives a getter and a setter that read and write that parameter, while
 * standard palette selection stays in the base. The custom choice goes through the custom colour
 * service. A ColorsChanged subscription re-reads the colour through the getter, and Dispose
 * removes that subscription.
 */
using Core.Tools.System;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.ColorPicker;
using Mobile.ViewModels.Dialogs.ColorPicker.Custom;
using Mobile.ViewModels.Dialogs.ColorPicker.Standard.Palette;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

/// <summary>
/// The colour row of one chart colour parameter of the current theme. It follows changes made elsewhere
/// (the opacity slider, another row), since the palette selection is matched again when the colours change.
/// </summary>
public sealed class ColorRowChartSettingParameterViewModel : ColorRowParameterViewModel
{
    private readonly IConfigurableChartColorProvider _colorProvider;
    private readonly ICustomColorSelectionService _customColorSelectionService;

    /// <summary>
    /// Resolves the current theme's provider once and passes it to the private constructor. The
    /// getter, setter and event subscription therefore all use that same instance, even if the
    /// current theme provider later returns another one.
    /// </summary>
    public ColorRowChartSettingParameterViewModel(ChartColorParameter colorParameter,
        IChartColorProviderForCurrentThemeProvider chartColorProviderForCurrentThemeProvider,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        IStandardColorPaletteProvider standardColorPaletteProvider,
        ICustomColorSelectionService customColorSelectionService,
        IColorViewModelFactory drawingSheetSelectableColorViewModelFactory)
        : this(colorParameter, chartColorProviderForCurrentThemeProvider.CurrentThemeColorProvider, mobileRelayCommandFactory,
            standardColorPaletteProvider, customColorSelectionService, drawingSheetSelectableColorViewModelFactory)
    {
    }

    private ColorRowChartSettingParameterViewModel(ChartColorParameter colorParameter,
        IConfigurableChartColorProvider colorProvider,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        IStandardColorPaletteProvider standardColorPaletteProvider,
        ICustomColorSelectionService customColorSelectionService,
        IColorViewModelFactory drawingSheetSelectableColorViewModelFactory)
        : base(() => colorProvider.GetColor(colorParameter),
            argb => colorProvider.SetColor(colorParameter, argb),
            mobileRelayCommandFactory,
            standardColorPaletteProvider,
            drawingSheetSelectableColorViewModelFactory)
    {
        _colorProvider = colorProvider;
        _customColorSelectionService = customColorSelectionService;
        _colorProvider.ColorsChanged += UpdateSelectedColorFromColorGetter;
    }

    protected override void SelectCustomColor()
    {
        // The custom picker starts from the row's current Argb value.
        _customColorSelectionService.ShowColorPalette(this, null, Argb);
    }

    public override void Dispose()
    {
        // Unsubscribing stops the provider's event from keeping this row reachable and calling
        // into it after disposal.
        _colorProvider.ColorsChanged -= UpdateSelectedColorFromColorGetter;
        base.Dispose();
    }
}
