/*
 * Says whether the balance line shows on the current screen, with a UI-thread variant and the
 * visibility of its navigation-bar button.
 */
namespace Mobile.ViewModels.Controls.BalanceLine;

public interface IBalanceLineVisibleOnCurrentScreenService
{
    bool IsVisible { get; }

    bool IsVisibleUIThread { get; }

    bool IsButtonVisibleOnNavigationBar { get; }

    event Action IsVisibleChanged;
}
