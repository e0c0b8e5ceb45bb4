using System;
using System.Collections.Generic;


namespace Mobile.Domain.Trading.Orders;

public interface ICancelPendingOrdersService
{
    /// <summary>
    /// IsBusyChanged signals changes to IsBusy, which callers can read before calling CancelAll.
    /// </summary>
    bool IsBusy { get; }
    void CancelAll();
    event Action IsBusyChanged;

    /// <summary>
    /// Attempts to cancel all passed orders and their inverse
    /// </summary>
    void Cancel(IEnumerable<IOrder> orders);
}
