/*
 * Exposes whether the balance line is visible and signals when that changes.
 */
namespace Mobile.ViewModels.Controls.BalanceLine;

public interface IBalanceLineVisibilityService
{
    bool IsVisible { get; }

    event Action IsVisibleChanged;
}
