using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.WhatsNew;

/// <summary>
/// A titled paragraph nested under a what's-new entry.
/// </summary>
public class WhatsNewSubItem(string title, string description) : ViewModel
{
    public string Title { get; } = title;

    public string Description { get; } = description;
}
