namespace Mobile.ViewModels.Services.Navigation;

/// <summary>
/// How the back button of a page looks: an arrow back, Cancel or Close.
/// </summary>
public enum BackButtonType
{
	Back,
	Cancel,
	Close
}
