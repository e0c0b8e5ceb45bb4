using System;

namespace Mobile.Infrastructure.Server.Repositories.Lazy
{
    public interface ILazyRepositoryRequestSender : IDisposable
    {
        /// <summary>
        /// Callers may invoke this freely; the sender decides whether to send.
        /// </summary>
        void SendRequestIfNeeded();
    }
}
