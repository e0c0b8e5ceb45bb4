namespace Mobile.ViewModels.Base;

/// <summary>
/// Process-wide switches of the view model base. View models change on the main thread while
/// views listen on the UI thread, so PropertyChanged is raised through the UI dispatcher unless
/// this is turned off (e.g. where both are the same thread).
/// </summary>
public static class ViewModelSettings
{
    public static bool AlwaysRaiseOnPropertyChangedOnUIThread { get; set; } = true;
}
