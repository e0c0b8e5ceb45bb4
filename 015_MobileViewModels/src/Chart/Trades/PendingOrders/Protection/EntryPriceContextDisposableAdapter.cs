using System;
using Mobile.Domain.Context;
using Mobile.Domain.Trading.Protection;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.Protection
{
    /// <summary>
    /// Offers the entry price of an existing order, kept by an <see cref="IEntryPriceContextDisposable"/>,
    /// to code that works with an <see cref="IEntryPriceContext"/>: reads, writes and changes go to
    /// and come from that context. Disposing stops following it but leaves it to its owner.
    /// </summary>
    public sealed class EntryPriceContextDisposableAdapter : IEntryPriceContext, IDisposable
    {
        private readonly IEntryPriceContextDisposable _source;

        public EntryPriceContextDisposableAdapter(IEntryPriceContextDisposable source)
        {
            _source = source;
            _source.ValueChanged += OnSourceValueChanged;
        }

        public Mobile.Domain.Trading.EntryPrice Value
        {
            get => _source.Value;
            set => _source.Value = value;
        }

        /// <summary>
        /// The order's own trigger method is not part of the source, so it is unknown until set.
        /// </summary>
        public OrderTriggerMethod? OrderTriggerMethod { get; set; }

        public event Action ValueChanged;

        private void OnSourceValueChanged()
        {
            ValueChanged?.Invoke();
        }

        public void Dispose()
        {
            _source.ValueChanged -= OnSourceValueChanged;
        }
    }
}
