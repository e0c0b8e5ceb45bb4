using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Chart.Settings.Parameters;

/// <summary>
/// A colour row with its opacity slider, shown as one settings row. It owns and disposes both.
/// </summary>
public class ColorAndOpacityRowParameterViewModel : ViewModel, IColorAndOpacityRowParameterViewModel
{
	public ColorAndOpacityRowParameterViewModel(IColorRowParameterViewModel colorRowParameterViewModel,
		ISliderOpacityParameterViewModel opacityParameterViewModel)
	{
		ColorRowParameterViewModel = colorRowParameterViewModel;
		OpacityParameterViewModel = opacityParameterViewModel;
	}

	public IColorRowParameterViewModel ColorRowParameterViewModel { get; }

	public ISliderOpacityParameterViewModel OpacityParameterViewModel { get; }

	/// <summary>
	/// The colour row's own title when it has one.
	/// </summary>
	public string Name => (ColorRowParameterViewModel as INamedParameterViewModel)?.Name ?? MobileStrings.Color;

	public override void Dispose()
	{
		ColorRowParameterViewModel.Dispose();
		OpacityParameterViewModel.Dispose();
		base.Dispose();
	}
}
