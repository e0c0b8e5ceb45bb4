/*
 * Wraps one ITransaction in a view model that exposes its values together with display strings.
 */
using Core.Container;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Trade;
using Mobile.Domain.User;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.TradeWatch.Transactions
{
    public interface ITransactionViewModelFactory
    {
        ITransactionViewModel Create(ITransaction transaction);
    }
}
