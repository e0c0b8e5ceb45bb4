/*
 * Backs the custom colour picker bottom sheet and owns the picker view model passed in. Each
 * CurrentColorChanged is forwarded to the owner through SetColorThreadSafe. The reset command runs
 * the picker's own reset to the default colour, which in turn raises a change the owner receives.
 * Dispose tears down in a fixed order, ending with the base.
 */
using Core.Binding.Core;
using Core.Tools.System;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.ColorPicker.Custom;
using Mobile.ViewModels.Dialogs.ColorPicker;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Droid.ViewModels.Dialogs
{
	/// <summary>
	/// The custom colour picker sheet (made by CustomColorSelectionService): every colour the picker takes goes to the
	/// owner at once; the recent colours are saved when the sheet is disposed.
	/// </summary>
	public sealed class DroidCustomColorPickerPageViewModel : BottomSheetViewModelBase, IDroidCustomColorPickerPageViewModel
	{
		private readonly IColorOwner? _colorOwner;

		public DroidCustomColorPickerPageViewModel(IColorOwner? colorOwner, ICustomColorPickerViewModel customColorPickerViewModel,
			INavigationService navigationService, INavigationCommandFactory navigationCommandFactory,
			IMobileRelayCommandFactory mobileRelayCommandFactory)
			: base(navigationService, navigationCommandFactory)
		{
			_colorOwner = colorOwner;
			CustomColorPickerViewModel = customColorPickerViewModel;
			CustomColorPickerViewModel.CurrentColorChanged += OnCurrentColorChanged;
			ResetToDefaultCommand = mobileRelayCommandFactory.Create(CustomColorPickerViewModel.ResetSelectedColorToDefault);
		}

		public ICustomColorPickerViewModel CustomColorPickerViewModel { get; }

		public IMobileCommand ResetToDefaultCommand { get; }

		public override string Title => MobileStrings.ColorDialogService_SelectColor;

		public override string AnalyticScreenId => AnalyticScreen.CustomColorPicker;

		private void OnCurrentColorChanged(Argb argb)
		{
			// With no owner the colour is dropped, though the picker still shows it.
			_colorOwner?.SetColorThreadSafe(argb);
		}

		public override void Dispose()
		{
			// Unsubscribing first means no colour event raised during the later teardown steps
			// reaches the owner.
			CustomColorPickerViewModel.CurrentColorChanged -= OnCurrentColorChanged;
			// The palette is saved before the picker is disposed, while it still holds the recent
			// colours.
			CustomColorPickerViewModel.PersistPalette();
			CustomColorPickerViewModel.Dispose();
			ResetToDefaultCommand.Dispose();
			base.Dispose();
		}
	}
}
