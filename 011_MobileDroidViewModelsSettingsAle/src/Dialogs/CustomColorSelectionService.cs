/*
 * Opens the custom colour picker as a pushed page. Each call first stores Custom as the last
 * selection mode. It then builds picker parameters from the default and current colours and makes
 * a fresh picker view model through the injected factory. That picker is wrapped with the colour
 * owner and the navigation pieces in a DroidCustomColorPickerPageViewModel, and the page is
 * pushed.
 */
using Core.Container;
using Core.Tools.System;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.ColorPicker;
using Mobile.ViewModels.Controls.ColorPicker.Custom;
using Mobile.ViewModels.Dialogs.ColorPicker;
using Mobile.ViewModels.Dialogs.ColorPicker.Custom;
using Mobile.ViewModels.Dialogs.ColorPicker.Mode;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Droid.ViewModels.Dialogs
{
	/// <summary>
	/// Opens the custom colour picker sheet. Like the standard picker's service, it records its own mode as the last
	/// one, so the next ColorSelectionService call opens this picker again.
	/// </summary>
	[Export(typeof(ICustomColorSelectionService))]
	public sealed class CustomColorSelectionService : ICustomColorSelectionService
	{
		private readonly INavigationService _navigationService;
		private readonly INavigationCommandFactory _navigationCommandFactory;
		private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;
		private readonly IColorSelectionModePersistenceService _colorSelectionModePersistenceService;
		private readonly Func<ColorPickerViewModelParameters, ICustomColorPickerViewModel> _customColorPickerViewModelFactory;

		public CustomColorSelectionService(INavigationService navigationService, INavigationCommandFactory navigationCommandFactory,
			IMobileRelayCommandFactory mobileRelayCommandFactory,
			IColorSelectionModePersistenceService colorSelectionModePersistenceService,
			Func<ColorPickerViewModelParameters, ICustomColorPickerViewModel> customColorPickerViewModelFactory)
		{
			_navigationService = navigationService;
			_navigationCommandFactory = navigationCommandFactory;
			_mobileRelayCommandFactory = mobileRelayCommandFactory;
			_colorSelectionModePersistenceService = colorSelectionModePersistenceService;
			_customColorPickerViewModelFactory = customColorPickerViewModelFactory;
		}

		public void ShowColorPalette(IColorOwner? colorOwner, Argb? defaultColor, Argb? currentColor)
		{
			// The mode is stored before anything else, so it is kept even if building or pushing
			// the page throws.
			_colorSelectionModePersistenceService.LastMode = ColorSelectionMode.Custom;

			// Either colour may be null and is passed on as given.
			var parameters = new ColorPickerViewModelParameters { DefaultColor = defaultColor, CurrentColor = currentColor };
			// A null owner is allowed; the page then drops the colours the picker reports.
			var page = new DroidCustomColorPickerPageViewModel(colorOwner, _customColorPickerViewModelFactory(parameters),
				_navigationService, _navigationCommandFactory, _mobileRelayCommandFactory);

			_navigationService.Push(page);
		}
	}
}
