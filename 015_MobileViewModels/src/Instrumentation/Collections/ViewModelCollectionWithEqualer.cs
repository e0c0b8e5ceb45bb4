using System;
using System.Collections.Generic;
using Core.Tools.Threading;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    /// <summary>
    /// Matches a removed item to its view model with the equaler, and disposes the view models
    /// that leave the collection.
    /// </summary>
    internal sealed class ViewModelCollectionWithEqualer<TModel, TViewModel> : ViewModelCollectionWithoutEqualer<TModel, TViewModel>
    {
        public ViewModelCollectionWithEqualer(IRepositoryItems<TModel> sourceCollection, Func<TModel, TViewModel> viewModelFactory,
                                              Func<TModel, TViewModel, bool> equaler, ThreadKind threadKind)
            : base(sourceCollection, viewModelFactory, equaler, threadKind)
        {
        }

        protected override void BeforeViewModelsRemoved(IEnumerable<TViewModel> removedItems)
        {
            base.BeforeViewModelsRemoved(removedItems);
            foreach (var viewModel in removedItems)
            {
                (viewModel as IDisposable)?.Dispose();
            }
        }
    }
}
