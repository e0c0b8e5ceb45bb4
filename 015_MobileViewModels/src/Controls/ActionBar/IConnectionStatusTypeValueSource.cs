using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Controls.ActionBar;

/// <summary>
/// The current connection state, for the action bar and the screens that depend on it.
/// </summary>
public interface IConnectionStatusTypeValueSource : IValueSource<ConnectionStatusType>
{
}
