/*
 * Opens the standard color picker page. It first records Standard as the last mode, so
 * ColorSelectionService routes here on later requests. Then it creates a new page view model from
 * the factory, gives it the owner and the current color, starts its initialization and pushes it
 * onto navigation.
 */
using System;
using Core.Container;
using Core.Tools.System;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.ColorPicker;
using Mobile.ViewModels.Controls.ColorPicker.Standard;
using Mobile.ViewModels.Dialogs.ColorPicker.Mode;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Dialogs.ColorPicker.Standard;

[Export(typeof(IStandardColorSelectionService))]
public class StandardColorSelectionService : IStandardColorSelectionService
{
    private readonly IColorSelectionModePersistenceService _colorSelectionModePersistenceService;
    private readonly INavigationService _navigationService;

    private readonly Func<
        IStandardColorPickerPageViewModel
    > _standardColorPickerPageViewModelFactory;

    public StandardColorSelectionService(
        INavigationService navigationService,
        Func<IStandardColorPickerPageViewModel> standardColorPickerPageViewModelFactory,
        IColorSelectionModePersistenceService colorSelectionModePersistenceService
    )
    {
        _navigationService = navigationService;
        _standardColorPickerPageViewModelFactory = standardColorPickerPageViewModelFactory;
        _colorSelectionModePersistenceService = colorSelectionModePersistenceService;
    }

    public void ShowColorPalette(IColorOwner? colorOwner, Argb? defaultColor)
    {
        // Recorded before the page is shown, so the mode persists even if the page is later
        // cancelled.
        _colorSelectionModePersistenceService.LastMode = ColorSelectionMode.Standard;

        var parameters = new ColorPickerViewModelParameters
        {
            CurrentColor = defaultColor
        };

        var dialog = _standardColorPickerPageViewModelFactory();

        // The owner is set before initialization and push, so Apply can reach it as soon as the
        // page is visible.
        dialog.SetColorOwner(colorOwner);

        // The returned task is not awaited, so Push runs without waiting for initialization to
        // finish.
        dialog.InitializeAsync(parameters);

        _navigationService.Push(dialog);
    }
}
