/*
 * Blotter item for a deposit, giving title, account, description, balance and note text, plus a
 * numeric transaction id and environment type.
 */
using Mobile.Domain.Account;

namespace Mobile.ViewModels.Apps.Blotter.Items.Deposit;

public interface IDepositItemViewModel : IBlotterItemViewModel
{
    string Title { get; }

    string Account { get; }

    string Description { get; }

    long TransactionId { get; }

    string Balance { get; }

    string Note { get; }

    EnvironmentType EnvironmentType { get; }
}
