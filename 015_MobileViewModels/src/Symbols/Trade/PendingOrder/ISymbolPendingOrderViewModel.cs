using System;
using System.ComponentModel;
using Mobile.Domain.Trade;

namespace Mobile.ViewModels.Symbols.Trade.PendingOrder
{
    /// <summary>
    /// The pending order ticket of a symbol's chart sheet. Activate shows it for a limit, stop or
    /// stop-limit order; Deactivate hides it.
    /// </summary>
    public interface ISymbolPendingOrderViewModel : INotifyPropertyChanged, IDisposable
    {
        void Activate(PendingOrderType pendingOrderType);

        void Deactivate();
    }
}
