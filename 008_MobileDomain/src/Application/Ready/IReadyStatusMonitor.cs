using System;

namespace Mobile.Domain.Application.Ready
{
    /// <summary>
    /// Ready while all the providers it watches are ready. Disposing it stops watching them.
    /// </summary>
    public interface IReadyStatusMonitor : IReadyStatusProviderExtended, IDisposable
    {
    }
}
