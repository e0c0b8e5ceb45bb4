/*
 * Keeps a context's value in step with a repository by item Id. When the repository becomes ready,
 * the context value is replaced by the repository's item with the same Id, or ItemNotFound is
 * raised if there is none. Removal of an item with that Id also raises ItemNotFound. Dispose
 * detaches both handlers and leaves the repository and the context alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Instrumentation.ContextWatcher
{
    public class RepositoryContextWatcher<T> : IRepositoryContextWatcher<T>  where T : IDomainObjectWithId
    {
        private readonly IRepositoryForContextWatcher<T> _repository;
        
        public IContext<T> Context { get; }

        public RepositoryContextWatcher(IContext<T> context, IRepositoryForContextWatcher<T> repository)
        {
            Context = context;
            _repository = repository;

            _repository.IsReadyChanged += RepositoryIsReadyChanged;
            _repository.Items.ItemsRemoved += RepositoryOnItemsRemoved;
        }

        public event Action ItemNotFound;

        private void RepositoryIsReadyChanged()
        {
            if (!_repository.IsReady) return;

            // Context.Value is dereferenced without a null check, here and in the removal handler,
            // so a value must be set before either event arrives.
            var currentValue = Context.Value;

            var item = _repository.Items.FirstOrDefault(i => i.Id == currentValue.Id);

            if (item == null)
            {
                ItemNotFound.Raise();
                return;
            }
            
            // Swaps in the repository's own instance, so later reads see it instead of the earlier
            // object with the same Id.
            Context.Value = item;
        }

        private void RepositoryOnItemsRemoved(IEnumerable<T> removedItems)
        {
            if (removedItems.Any(item => item.Id == Context.Value.Id))
                ItemNotFound.Raise();
        }

        public void Dispose()
        {
            _repository.IsReadyChanged -= RepositoryIsReadyChanged;
            _repository.Items.ItemsRemoved -= RepositoryOnItemsRemoved;
        }
    }
}
