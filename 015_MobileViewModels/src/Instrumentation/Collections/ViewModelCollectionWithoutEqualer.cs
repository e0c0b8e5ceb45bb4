/*
 * Keeps two parallel lists, the models and the view models made from them, in step with a
 * repository collection's add, remove and clear events. Index i of one list always belongs to
 * index i of the other, so every change touches both lists. Each change raises a Reset, then a
 * Count property change, then Changed, in that order. Removal goes through IndexOf, which uses the
 * equaler when a subclass supplies one and default model equality otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Sorting;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    /// <summary>
    /// One view model per item of a repository collection, in the order the items arrive. Added
    /// items get a new view model from the factory; removed items lose theirs, matched to the
    /// item by reference (or by the equaler a subclass gives). Changes run on the thread kind the
    /// collection was created for.
    /// </summary>
    public class ViewModelCollectionWithoutEqualer<TModel, TViewModel> : IViewModelCollection<TViewModel>, IReadOnlyList<TViewModel>, INotifyCollectionChanged
    {
        /// <summary>
        /// Shared by all instances of the same closed type, because the args carry only the
        /// property name.
        /// </summary>
        private static readonly PropertyChangedEventArgs _countChangedArgs = new PropertyChangedEventArgs(nameof(Count));

        private readonly IRepositoryItems<TModel> _sourceCollection;
        private readonly Func<TModel, TViewModel> _viewModelFactory;
        /// <summary>
        /// When null, removal matches against the stored models. When set, the removed model is
        /// compared to each view model instead, and _models is not used for matching.
        /// </summary>
        private readonly Func<TModel, TViewModel, bool> _equaler;
        private readonly ThreadKind _threadKind;
        /// <summary>
        /// Parallel to _viewModels; it lets removals match on models when there is no equaler.
        /// </summary>
        private readonly List<TModel> _models = new List<TModel>();
        private readonly List<TViewModel> _viewModels = new List<TViewModel>();
        private bool _isDisposed;

        public ViewModelCollectionWithoutEqualer(IRepositoryItems<TModel> sourceCollection, Func<TModel, TViewModel> viewModelFactory, ThreadKind threadKind)
            : this(sourceCollection, viewModelFactory, null, threadKind)
        {
        }

        protected ViewModelCollectionWithoutEqualer(IRepositoryItems<TModel> sourceCollection, Func<TModel, TViewModel> viewModelFactory,
                                                    Func<TModel, TViewModel, bool> equaler, ThreadKind threadKind)
        {
            _sourceCollection = sourceCollection;
            _viewModelFactory = viewModelFactory;
            _equaler = equaler;
            _threadKind = threadKind;

            // Initial items are loaded before subscribing and raise no change event.
            AddViewModels(sourceCollection.ToList());
            _sourceCollection.ItemsAdded += OnItemsAdded;
            _sourceCollection.ItemsRemoved += OnItemsRemoved;
            _sourceCollection.Cleared += OnCleared;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public event Action Changed;

        public int Count => _viewModels.Count;

        public TViewModel this[int index] => _viewModels[index];

        bool ICollection.IsSynchronized => false;

        object ICollection.SyncRoot => _viewModels;

        void ICollection.CopyTo(Array array, int index) => ((ICollection)_viewModels).CopyTo(array, index);

        public IEnumerator<TViewModel> GetEnumerator() => _viewModels.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Called with the view models about to leave the collection, while they are still in it.
        /// </summary>
        protected virtual void BeforeViewModelsRemoved(IEnumerable<TViewModel> removedItems)
        {
        }

        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;
            _sourceCollection.ItemsAdded -= OnItemsAdded;
            _sourceCollection.ItemsRemoved -= OnItemsRemoved;
            _sourceCollection.Cleared -= OnCleared;
            // Dispose lets a subclass see every view model as removed, but it raises no change
            // events.
            BeforeViewModelsRemoved(_viewModels.ToList());
            _models.Clear();
            _viewModels.Clear();
        }

        private void OnItemsAdded(IReadOnlyCollection<TModel> newItems)
        {
            // Handlers expect the source to raise its events on the thread kind given at
            // construction; ThreadAssert checks this.
            ThreadAssert.AlwaysThreadIs(_threadKind);
            // An empty batch is ignored, so no change is raised for it.
            if (_isDisposed || newItems.Count == 0)
            {
                return;
            }

            AddViewModels(newItems);
            RaiseChanged();
        }

        private void OnItemsRemoved(IReadOnlyCollection<TModel> removedItems)
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);
            if (_isDisposed)
            {
                return;
            }

            // Each removed model maps to its first matching index. Misses are dropped and
            // duplicate indexes collapse, so two equal removed models remove only one entry.
            // Removal runs from the highest index down, so earlier removals do not shift later
            // ones. Example: removing the items at indexes 1 and 3 from five items removes 3, then
            // 1, leaving the original items 0, 2 and 4.
            var indexes = removedItems.Select(IndexOf).Where(index => index >= 0).Distinct().OrderByDescending(index => index).ToList();
            // When nothing matched, there is no callback and no event.
            if (indexes.Count == 0)
            {
                return;
            }

            // The callback sees the view models, in descending index order, before either list
            // changes.
            BeforeViewModelsRemoved(indexes.Select(index => _viewModels[index]).ToList());
            foreach (var index in indexes)
            {
                _models.RemoveAt(index);
                _viewModels.RemoveAt(index);
            }

            RaiseChanged();
        }

        private void OnCleared()
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);
            // Clearing a collection that is already empty raises nothing.
            if (_isDisposed || _viewModels.Count == 0)
            {
                return;
            }

            BeforeViewModelsRemoved(_viewModels.ToList());
            _models.Clear();
            _viewModels.Clear();
            RaiseChanged();
        }

        private void AddViewModels(IEnumerable<TModel> models)
        {
            foreach (var model in models)
            {
                _models.Add(model);
                // The factory is called once per model, and each pair is appended at the same
                // index of both lists.
                _viewModels.Add(_viewModelFactory(model));
            }
        }

        private int IndexOf(TModel model)
        {
            for (var i = 0; i < _models.Count; i++)
            {
                // With an equaler, the removed model is compared to the view model at i, not to
                // the stored model.
                var isMatch = _equaler != null
                    ? _equaler(model, _viewModels[i])
                    : EqualityComparer<TModel>.Default.Equals(model, _models[i]);
                if (isMatch)
                {
                    return i;
                }
            }

            // -1 means no match; OnItemsRemoved filters it out.
            return -1;
        }

        private void RaiseChanged()
        {
            // Always a Reset, never a granular Add or Remove, so bound views rebuild from the
            // whole list.
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            PropertyChanged?.Invoke(this, _countChangedArgs);
            Changed.Raise();
        }
    }
}
