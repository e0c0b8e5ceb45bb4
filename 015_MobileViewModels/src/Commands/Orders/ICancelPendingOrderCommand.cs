/*
 * An asynchronous relay command for pending orders that its holder must dispose.
 */
using System;
using System.Threading.Tasks;
using Mobile.ViewModels.Commands.Async;

namespace Mobile.ViewModels.Commands.Orders
{
    public interface ICancelPendingOrderCommand : IAsyncMobileRelayCommand, IDisposable
    {
    }
}
