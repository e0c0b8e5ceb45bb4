/*
 * One balance transaction for display: its ids, the change-balance date, the transaction and
 * change-balance types, the amount and a note. Each raw value the view formats comes paired with a
 * display string.
 */
using System;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Trade;
using Mobile.Domain.User;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;
using System.ComponentModel;

namespace Mobile.ViewModels.TradeWatch.Transactions
{
    public interface ITransactionViewModel : INotifyPropertyChanged, IDisposable
    {
        string TransactionTid { get; }
        long TransactionId { get; }
        DateTime ChangeBalanceDateTime { get; }
        string ChangeBalanceDateTimeString { get; }
        TransactionType TransactionType { get; }
        ChangeBalanceType ChangeBalanceType { get; }
        decimal Amount { get; }
        string AmountString { get; }
        string Note { get; }
        /// <summary>
        /// The only refresh hook in the contract, and it covers only the change-balance date and
        /// its text.
        /// </summary>
        void InvalidateChangeBalanceDateTime();
    }
}
