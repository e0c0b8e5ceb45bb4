using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Controls.BalanceLine;

/// <summary>
/// True while the balance line must be hidden because the soft keyboard is open; Invalidated is
/// raised when that changes.
/// </summary>
public interface IKeyboardBasedHideBalanceLineValueSource : IValueSource<bool>
{
}
