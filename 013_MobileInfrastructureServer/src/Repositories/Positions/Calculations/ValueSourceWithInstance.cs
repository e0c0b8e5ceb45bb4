/*
 * Wraps a per-dependency value source, forwarding Value and re-raising its Invalidated event as
 * InvalidatedWithInstance with the wrapped source as argument. Because of that argument, one
 * handler can serve many sources and still tell them apart. The wrapper takes over the wrapped
 * source's lifetime: Dispose unhooks the handler and disposes the source.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;
using System;

namespace Mobile.Infrastructure.Server.Repositories.Positions.Calculations
{
    /// <summary>
    /// Extends IValueSourcePerDependency by ability:
    /// to receive current instance of IValueSourcePerDependency in InvalidatedWithInstance event.
    /// </summary>
    public class ValueSourceWithInstance<T> : IValueSourceWithInstance<T>, IDisposable
    {
        #region fields

        readonly IValueSourcePerDependency<T> _originalValueSource;

        #endregion

        #region constructors

        public ValueSourceWithInstance(IValueSourcePerDependency<T> originalValueSource)
        {
            _originalValueSource = originalValueSource;
            _originalValueSource.Invalidated += OnInvalidated;
        }

        #endregion

        #region interface IValueSourceWithInstance<T>

        public T Value => _originalValueSource.Value;
        public event Action<IValueSource<T>> InvalidatedWithInstance;

        #endregion

        #region private

        void OnInvalidated()
        {
            // The argument is the wrapped source, not this wrapper, and handlers that cast it
            // depend on that.
            InvalidatedWithInstance.Raise(_originalValueSource);
        }

        #endregion

        #region disposable

        public void Dispose()
        {
            _originalValueSource.Invalidated -= OnInvalidated;
            _originalValueSource.Dispose();
        }

        #endregion
    }
}
