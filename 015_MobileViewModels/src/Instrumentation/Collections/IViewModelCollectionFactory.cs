using System;
using System.ComponentModel;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Sorting;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    /// <summary>
    /// Collections of view models that follow a repository collection on the main thread. View
    /// models that leave a collection, or are in it when it is disposed, are disposed.
    /// </summary>
    public interface IViewModelCollectionFactory
    {
        IViewModelCollection<TViewModel> Create<TModel, TViewModel>(IRepositoryItems<TModel> source, Func<TModel, TViewModel> viewModelFactory);

        /// <summary>
        /// The equaler tells which view model belongs to a removed item.
        /// </summary>
        IViewModelCollection<TViewModel> Create<TModel, TViewModel>(IRepositoryItems<TModel> source, Func<TModel, TViewModel> viewModelFactory,
                                                                    Func<TModel, TViewModel, bool> equaler);

        ISortedViewModelCollection<TViewModel> CreateSorted<TModel, TViewModel>(IRepositoryItems<TModel> source, Func<TModel, TViewModel> viewModelFactory,
                                                                              IItemsComparer<TViewModel> comparer)
            where TViewModel : INotifyPropertyChanged;

        /// <summary>
        /// The equaler tells which view model belongs to a removed item.
        /// </summary>
        ISortedViewModelCollection<TViewModel> CreateSorted<TModel, TViewModel>(IRepositoryItems<TModel> source, Func<TModel, TViewModel> viewModelFactory,
                                                                              Func<TModel, TViewModel, bool> equaler, IItemsComparer<TViewModel> comparer)
            where TViewModel : INotifyPropertyChanged;

        /// <summary>
        /// Also sorts again when a view model raises PropertyChanged for one of the sorting properties.
        /// </summary>
        ISortedViewModelCollection<TViewModel> CreateSorted<TModel, TViewModel>(IRepositoryItems<TModel> source, Func<TModel, TViewModel> viewModelFactory,
                                                                              IItemsComparer<TViewModel> comparer, params string[] sortingProperties)
            where TViewModel : INotifyPropertyChanged;

        /// <summary>
        /// Sorts a view model collection that already exists; disposing the sorted collection
        /// disposes the source.
        /// </summary>
        ISortedViewModelCollection<TViewModel> CreateSorted<TViewModel>(IViewModelCollection<TViewModel> source, IItemsComparer<TViewModel> comparer)
            where TViewModel : INotifyPropertyChanged;
    }
}
