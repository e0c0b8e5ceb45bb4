using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Controls.BalanceLine;

/// <summary>
/// One page (or page element) of the balance line pager.
/// </summary>
public interface IBalanceLinePageViewModel : IViewModel
{
}
