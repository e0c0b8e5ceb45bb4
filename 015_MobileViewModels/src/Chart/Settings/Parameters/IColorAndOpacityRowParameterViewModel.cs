namespace Mobile.ViewModels.Chart.Settings.Parameters;

/// <summary>
/// A colour row with its opacity slider, shown as one settings row (chart colours sheet and drawing
/// settings). Disposing it disposes both parts.
/// </summary>
public interface IColorAndOpacityRowParameterViewModel : INamedParameterViewModel
{
	IColorRowParameterViewModel ColorRowParameterViewModel { get; }
}
