using Core.Binding.Core;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.ColorPicker.Custom;

namespace Mobile.Droid.ViewModels.Dialogs
{
	/// <summary>
	/// The custom colour picker as a bottom sheet on Android: the picker itself (recent colours and
	/// the colour area) and a command that puts the colour back to its default.
	/// </summary>
	public interface IDroidCustomColorPickerPageViewModel : IBottomSheetViewModel
	{
		ICustomColorPickerViewModel CustomColorPickerViewModel { get; }

		IMobileCommand ResetToDefaultCommand { get; }
	}
}
