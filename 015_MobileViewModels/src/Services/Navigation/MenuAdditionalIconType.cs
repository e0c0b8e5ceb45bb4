namespace Mobile.ViewModels.Services.Navigation;

/// <summary>
/// An icon shown after a menu entry's title, telling where the entry leads.
/// </summary>
public enum MenuAdditionalIconType
{
	OpenInExternalBrowser
}
