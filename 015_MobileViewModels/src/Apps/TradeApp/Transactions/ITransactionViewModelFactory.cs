/*
 * Turns one domain transaction into its row view model.
 */
using Mobile.Domain.Trade;

namespace Mobile.ViewModels.Apps.TradeApp.Transactions;

public interface ITransactionViewModelFactory
{
    ITransactionViewModel Create(ITransaction parameter);
}
