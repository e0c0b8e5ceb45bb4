using System;

namespace Mobile.ViewModels.Accounts
{
    /// <summary>
    /// An entry of a grouped trading accounts list: either a sharing status group header
    /// or a trading account item.
    /// </summary>
    public interface ITradingAccountGroupedViewModel : IDisposable
    {
    }
}
