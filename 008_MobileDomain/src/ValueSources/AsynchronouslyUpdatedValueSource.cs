/*
 * Keeps the latest value from a subclass's UpdateValueAsync, recomputed through one singular async
 * operation. RequestUpdate raises a flag and starts the operation only when no loop is running.
 * The loop recomputes while requests keep arriving and invalidates after each new value. Value
 * stays the default of TValue until the first pass ends.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Async;

namespace Mobile.Domain.ValueSources
{
    public abstract class AsynchronouslyUpdatedValueSource<TValue> : AbstractValueSource<TValue>, IDisposable
    {
        private readonly ISingularAsyncOperation _updateOperation;
        
        private bool _started;
        private bool _updateRequested;
        private TValue _value = default!;
        
        public override TValue Value => _value;
        
        protected abstract Task<TValue> UpdateValueAsync(IPublicCancellationToken cancellationToken);

        protected AsynchronouslyUpdatedValueSource(ISingularAsyncOperationFactory singularAsyncOperationFactory)
        {
            _updateOperation = singularAsyncOperationFactory.Create(GetType().FullName ?? "AsynchronouslyUpdatedValueSource", UpdateValueWhileRequestedAsync);
        }
        
        protected void RequestUpdate()
        {
            _updateRequested = true;
            
            if (_started)
            {
                return;
            }
            
            _updateOperation.Start();
        }
        
        private async Task UpdateValueWhileRequestedAsync(IPublicCancellationToken cancellationToken)
        {
            _started = true;
            
            try
            {
                while (_updateRequested && !cancellationToken.IsCanceled)
                {
                    // The flag is cleared before the await, so a request made meanwhile causes one
                    // more pass; three requests during one await still yield a single extra
                    // update.
                    _updateRequested = false;
                    _value = await UpdateValueAsync(cancellationToken);
                    Invalidate();
                }
            }
            finally
            {
                // Reset in finally so that a throw or a cancellation still lets the next
                // RequestUpdate start the operation again.
                _started = false;
            }
        }

        public virtual void Dispose()
        {
            _updateOperation.Dispose();
        }
    }
}
