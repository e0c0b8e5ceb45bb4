using System;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Blotter.Filter.Update
{
    /// <summary>
    /// Keeps the blotter filter's symbols and accounts up to date for as long as it lives; ready
    /// once the filter has been brought in line with the repositories.
    /// </summary>
    public interface IBlotterFilterAutoUpdateDaemon : IReadyStatusProviderExtended, IDisposable
    {
    }
}
