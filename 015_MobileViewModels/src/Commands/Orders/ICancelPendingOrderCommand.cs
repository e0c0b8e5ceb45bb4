using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Commands.Orders
{
    public interface ICancelPendingOrderCommand : IAsyncMobileRelayCommand, IDisposable
    {
    }
}
