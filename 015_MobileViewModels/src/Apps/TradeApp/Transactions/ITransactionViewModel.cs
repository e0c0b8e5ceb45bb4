/*
 * Read-only row for one transaction that pairs the decimal amount with its display text. The date
 * comes through a thread-safe value source and may be null, and so may the external note.
 */
using System;
using System.ComponentModel;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Trade;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.TradeApp.Transactions;

public interface ITransactionViewModel : INotifyPropertyChanged, IDisposable
{
    IDomainObjectWithId Model { get; }
    IThreadSafeValueSourceViewModel<DateTime?> Date { get; }
    TransactionType Type { get; }
    decimal Amount { get; }
    string AmountText { get; }
    string? ExternalNote { get; }
}
