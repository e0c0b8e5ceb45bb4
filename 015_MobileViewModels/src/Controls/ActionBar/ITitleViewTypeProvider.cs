/*
 * Publishes the current title view type and notifies subscribers when it changes.
 */
namespace Mobile.ViewModels.Controls.ActionBar;

public interface ITitleViewTypeProvider
{
    TitleViewType CurrentType { get; }
    public event Action TypeChanged;
}
