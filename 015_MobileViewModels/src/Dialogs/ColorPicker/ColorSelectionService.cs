/*
 * Routes a request to show a color palette to either the standard or the custom picker, based on
 * the last mode stored by the mode persistence service. Only a stored Standard mode opens the
 * standard picker, and every other mode value opens the custom one. This class keeps no state of
 * its own. The chosen service owns the dialog from then on, and the standard service records
 * Standard again when it opens.
 */
using Core.Container;
using Core.Tools.System;
using Mobile.ViewModels.Dialogs.ColorPicker.Custom;
using Mobile.ViewModels.Dialogs.ColorPicker.Mode;
using Mobile.ViewModels.Dialogs.ColorPicker.Standard;

namespace Mobile.ViewModels.Dialogs.ColorPicker;

[Export(typeof(IColorSelectionService))]
public class ColorSelectionService : IColorSelectionService
{
    private readonly IColorSelectionModePersistenceService _colorSelectionModePersistenceService;
    private readonly ICustomColorSelectionService _customColorSelectionService;
    private readonly IStandardColorSelectionService _standardColorSelectionService;

    public ColorSelectionService(
        ICustomColorSelectionService customColorSelectionService,
        IStandardColorSelectionService standardColorSelectionService,
        IColorSelectionModePersistenceService colorSelectionModePersistenceService
    )
    {
        _customColorSelectionService = customColorSelectionService;
        _standardColorSelectionService = standardColorSelectionService;
        _colorSelectionModePersistenceService = colorSelectionModePersistenceService;
    }

    public void ShowColorPalette(IColorOwner? colorHolder, Argb? defaultColor)
    {
        if (_colorSelectionModePersistenceService.LastMode == ColorSelectionMode.Standard)
        {
            _standardColorSelectionService.ShowColorPalette(colorHolder, defaultColor);
        }
        else
        {
            // The custom service gets the default color in both color arguments.
            _customColorSelectionService.ShowColorPalette(colorHolder, defaultColor, defaultColor);
        }
    }
}
