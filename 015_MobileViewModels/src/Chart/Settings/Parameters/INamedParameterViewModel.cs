namespace Mobile.ViewModels.Chart.Settings.Parameters;

/// <summary>
/// A settings row shown with a title.
/// </summary>
public interface INamedParameterViewModel : IParameterViewModel
{
	string Name { get; }
}
