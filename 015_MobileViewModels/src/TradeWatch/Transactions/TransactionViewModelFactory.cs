/*
 * Creates TransactionViewModel instances that all share the user time offset service, money
 * formatter and deposit asset name source the container gave this factory. Every created view
 * model subscribes to that shared name source, so whoever takes one from Create owns it and must
 * dispose it to remove its handler.
 */
using Core.Container;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Trade;
using Mobile.Domain.User;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.TradeWatch.Transactions
{
    [Export(typeof(ITransactionViewModelFactory))]
    public class TransactionViewModelFactory : ITransactionViewModelFactory
    {
        private readonly IDepositAssetNameEagerValueSource _depositAssetNameEagerValueSource;
        private readonly IMoneyFormatter _moneyFormatter;
        private readonly IUserTimeOffsetService _userTimeService;

        public TransactionViewModelFactory(IUserTimeOffsetService userTimeService,
                                           IMoneyFormatter moneyFormatter,
                                           IDepositAssetNameEagerValueSource depositAssetNameEagerValueSource)
        {
            _userTimeService = userTimeService;
            _moneyFormatter = moneyFormatter;
            _depositAssetNameEagerValueSource = depositAssetNameEagerValueSource;
        }

        public ITransactionViewModel Create(ITransaction transaction)
        {
            return new TransactionViewModel(transaction, _userTimeService, _moneyFormatter, _depositAssetNameEagerValueSource);
        }
    }
}
