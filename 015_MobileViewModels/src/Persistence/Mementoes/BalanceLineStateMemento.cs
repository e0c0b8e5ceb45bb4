/*
 * Persisted balance line state, which stays BalancePage until a stored value is assigned.
 */
using Mobile.Domain.Persistence;
using Mobile.ViewModels.Controls.BalanceLine;

namespace Mobile.ViewModels.Persistence.Mementoes;

public class BalanceLineStateMemento : IRootMemento
{
    public BalanceLineStateMemento()
    {
        State = BalanceLineState.BalancePage;
    }

    public BalanceLineState State { get; set; }
}
