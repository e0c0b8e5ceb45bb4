/*
 * Chooses and builds the view model collection type for a repository source; every collection is
 * bound to the main thread. Without an equaler, a disposable view model type gets the disposing
 * collection variant and any other type gets the plain one. The disposing variant is built by
 * reflection, because TViewModel has no IDisposable constraint. Sorted variants wrap an unsorted
 * collection in SortedViewModelCollection along with the main thread dispatcher.
 */
using System;
using System.ComponentModel;
using Core.Container;
using Core.Tools.Threading;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Sorting;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    [Export(typeof(IViewModelCollectionFactory))]
    public class ViewModelCollectionFactory : IViewModelCollectionFactory
    {
        private readonly IMainThreadDispatcher _mainThreadDispatcher;

        public ViewModelCollectionFactory(IMainThreadDispatcher mainThreadDispatcher)
        {
            _mainThreadDispatcher = mainThreadDispatcher;
        }

        public IViewModelCollection<TViewModel> Create<TModel, TViewModel>(IRepositoryItems<TModel> source, Func<TModel, TViewModel> viewModelFactory)
        {
            // The check uses the declared TViewModel type. A factory typed to an interface that
            // does not extend IDisposable gets the plain collection, even if the objects it makes
            // are disposable.
            if (typeof(IDisposable).IsAssignableFrom(typeof(TViewModel)))
            {
                // View models that can be disposed are disposed when they leave the collection.
                var disposableCollectionType = typeof(DisposableViewModelCollectionWithoutEqualer<,>).MakeGenericType(typeof(TModel), typeof(TViewModel));
                // The constructor is found at run time, so the argument order (source, factory,
                // thread kind) must match a constructor of the disposable type, or the call
                // throws.
                return (IViewModelCollection<TViewModel>)Activator.CreateInstance(disposableCollectionType, source, viewModelFactory, ThreadKind.Main);
            }

            return new ViewModelCollectionWithoutEqualer<TModel, TViewModel>(source, viewModelFactory, ThreadKind.Main);
        }

        public IViewModelCollection<TViewModel> Create<TModel, TViewModel>(IRepositoryItems<TModel> source, Func<TModel, TViewModel> viewModelFactory,
                                                                           Func<TModel, TViewModel, bool> equaler)
        {
            // This overload always builds ViewModelCollectionWithEqualer, whatever TViewModel is.
            return new ViewModelCollectionWithEqualer<TModel, TViewModel>(source, viewModelFactory, equaler, ThreadKind.Main);
        }

        public ISortedViewModelCollection<TViewModel> CreateSorted<TModel, TViewModel>(IRepositoryItems<TModel> source, Func<TModel, TViewModel> viewModelFactory,
                                                                                     IItemsComparer<TViewModel> comparer)
            where TViewModel : INotifyPropertyChanged
        {
            // Going through the first Create means a disposable view model type still gets the
            // disposing collection; that collection is then sorted with no re-sort properties.
            return CreateSorted(Create(source, viewModelFactory), comparer);
        }

        public ISortedViewModelCollection<TViewModel> CreateSorted<TModel, TViewModel>(IRepositoryItems<TModel> source, Func<TModel, TViewModel> viewModelFactory,
                                                                                     Func<TModel, TViewModel, bool> equaler, IItemsComparer<TViewModel> comparer)
            where TViewModel : INotifyPropertyChanged
        {
            // Built directly with the equaler, so the disposable check does not apply here.
            var viewModels = new ViewModelCollectionWithEqualer<TModel, TViewModel>(source, viewModelFactory, equaler, ThreadKind.Main);
            return CreateSorted(viewModels, comparer);
        }

        public ISortedViewModelCollection<TViewModel> CreateSorted<TModel, TViewModel>(IRepositoryItems<TModel> source, Func<TModel, TViewModel> viewModelFactory,
                                                                                     IItemsComparer<TViewModel> comparer, params string[] sortingProperties)
            where TViewModel : INotifyPropertyChanged
        {
            // sortingProperties is passed through to the sorted collection; the other sorted
            // overloads pass null in this place.
            return new SortedViewModelCollection<TViewModel>(Create(source, viewModelFactory), comparer, sortingProperties, _mainThreadDispatcher);
        }

        public ISortedViewModelCollection<TViewModel> CreateSorted<TViewModel>(IViewModelCollection<TViewModel> source, IItemsComparer<TViewModel> comparer)
            where TViewModel : INotifyPropertyChanged
        {
            // null is passed for the sorting properties.
            return new SortedViewModelCollection<TViewModel>(source, comparer, null, _mainThreadDispatcher);
        }
    }
}
