/*
 * View-model collection that disposes view models as they are removed. The base removal hook runs
 * first, while the objects are still live, and then each removed view model is disposed in
 * enumeration order.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Repositories.Collections;
using Core.Tools.Threading;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    internal sealed class DisposableViewModelCollectionWithoutEqualer<TModel, TViewModel> : ViewModelCollectionWithoutEqualer<TModel, TViewModel> where TViewModel : IDisposable
    {
        public DisposableViewModelCollectionWithoutEqualer(IRepositoryItems<TModel> sourceCollection, Func<TModel, TViewModel> viewModelFactory, ThreadKind threadKind) 
            : base(sourceCollection, viewModelFactory, threadKind)
        {
        }

        protected override void BeforeViewModelsRemoved(IEnumerable<TViewModel> removedItems)
        {
            base.BeforeViewModelsRemoved(removedItems);
            
            DisposeAll(removedItems);
        }

        private static void DisposeAll(IEnumerable<TViewModel> viewModels)
        {
            foreach (var viewModel in viewModels)
            {
                viewModel.Dispose();
            }
        }
    }
}
