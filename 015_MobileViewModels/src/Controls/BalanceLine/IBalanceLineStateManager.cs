/*
 * Holds the current page and the available pages, moves between them with NextPage and
 * PreviousPage, and raises a separate event for each kind of change.
 */
namespace Mobile.ViewModels.Controls.BalanceLine;

public interface IBalanceLineStateManager
{
    BalanceLineState State { get; }

    BalanceLineState[] States { get; }

    void NextPage();

    void PreviousPage();

    event Action Changed;

    event Action StatesChanged;
}
