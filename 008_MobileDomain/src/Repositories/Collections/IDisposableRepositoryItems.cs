using System;

namespace Mobile.Domain.Repositories.Collections
{
    /// <summary>
    /// A view over other items that stops following them when disposed.
    /// </summary>
    public interface IDisposableRepositoryItems<out T> : IRepositoryItems<T>, IDisposable
    {
    }
}
