/*
 * Presents one balance transaction for display: an id label, the date in the user's time, a signed
 * and formatted amount, and the note. Most values are read from the transaction on each get, while
 * the transaction type and change-balance type are copied once in the constructor. The instance
 * subscribes to the shared deposit asset name source in the constructor and unsubscribes in
 * Dispose, so each one must be disposed to remove that handler.
 */
using System;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Trade;
using Mobile.Domain.User;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.TradeWatch.Transactions
{
    public class TransactionViewModel : ViewModel, ITransactionViewModel
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(TransactionViewModel));

        private readonly IDepositAssetNameEagerValueSource _depositAssetNameEagerValueSource;
        private readonly IMoneyFormatter _moneyFormatter;
        private readonly ITransaction _transaction;
        private readonly IUserTimeOffsetService _userTimeOffsetService;

        /// <summary>
        /// Makes sure the handler removal and base.Dispose run only once.
        /// </summary>
        private bool _disposed;

        public TransactionViewModel(ITransaction transaction,
                                    IUserTimeOffsetService userTimeOffsetService,
                                    IMoneyFormatter moneyFormatter,
                                    IDepositAssetNameEagerValueSource depositAssetNameEagerValueSource)
        {
            _transaction = transaction;
            _userTimeOffsetService = userTimeOffsetService;
            _moneyFormatter = moneyFormatter;
            TransactionType = transaction.TransactionType;

            ChangeBalanceType = transaction.ChangeBalanceType;

            _depositAssetNameEagerValueSource = depositAssetNameEagerValueSource;
            // Refreshes AmountString when the deposit asset name changes. This subscription is
            // paired with the removal in Dispose.
            _depositAssetNameEagerValueSource.Invalidated += OnDepositAssetNameEagerValueSourceInvalidated;
        }

        public string TransactionTid
        {
            get
            {
                // An id of 123 gives "TID123".
                return $"TID{TransactionId}";
            }
        }

        public long TransactionId
        {
            get
            {
                return _transaction.Id;
            }
        }

        public DateTime ChangeBalanceDateTime
        {
            get
            {
                // Converted from UTC through the offset service on each read. Bindings only pick
                // up a changed offset after InvalidateChangeBalanceDateTime has been called.
                return _userTimeOffsetService.UtcToUserTime(_transaction.TransactionTime);
            }
        }

        public string ChangeBalanceDateTimeString
        {
            get
            {
                // In a custom format string, the slash and colon are culture separators, so the
                // text follows the current culture's date and time separators.
                return ChangeBalanceDateTime.ToString("dd/MM/yyyy HH:mm:ss");
            }
        }

        public TransactionType TransactionType { get; }

        public ChangeBalanceType ChangeBalanceType { get; }

        public decimal Amount
        {
            get
            {
                // Debits turn negative, so a debit of 50 gives -50. Every other type keeps the
                // stored sign.
                return TransactionType == TransactionType.Debit
                           ? -_transaction.Amount
                           : _transaction.Amount;
            }
        }

        public string AmountString
        {
            get
            {
                return _moneyFormatter.Format(Amount, true, _depositAssetNameEagerValueSource.Value);
            }
        }

        public string Note
        {
            get
            {
                return _transaction.ExternalNote;
            }
        }

        /// <summary>
        /// Nothing here raises a notification when the user offset changes. A caller must invoke
        /// this so bindings reread both date properties.
        /// </summary>
        public void InvalidateChangeBalanceDateTime()
        {
            RaisePropertyChanged(nameof(ChangeBalanceDateTime));
            RaisePropertyChanged(nameof(ChangeBalanceDateTimeString));
        }

        private void OnDepositAssetNameEagerValueSourceInvalidated()
        {
            RaisePropertyChanged(nameof(AmountString));
        }

        public override void Dispose()
        {
            // A second call logs an error and returns, so base.Dispose is not called again.
            if (_disposed)
            {
                _logger.DevError("CTXM-9487 Double dispose is prohibited for " + GetType().Name);
                return;
            }

            _disposed = true;
            _depositAssetNameEagerValueSource.Invalidated -= OnDepositAssetNameEagerValueSourceInvalidated;
            base.Dispose();
        }
    }
}
