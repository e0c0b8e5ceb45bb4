/*
 * Bulk helpers for the active tab registry: one registers several tabs at once, and the other
 * unregisters a sequence of tabs and disposes each one that is disposable.
 */
using System.Collections.Generic;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Services.Navigation.Registry;

namespace Mobile.ViewModels.Extensions
{
    public static class ActiveViewModelRegistryExtensions
    {
        public static void RegisterAll(this IActiveTabViewModelRegistry registry, params ITabViewModel[] viewModels)
        {
            foreach (ITabViewModel viewModel in viewModels)
            {
                registry.Register(viewModel);
            }
        }

        public static void UnregisterAndDisposeAll<T>(this IActiveTabViewModelRegistry registry, IEnumerable<T> viewModels)
            where T : ITabViewModel
        {
            foreach (T viewModel in viewModels)
            {
                // Unregistering comes first, so the registry drops each entry before that view
                // model is disposed.
                registry.Unregister(viewModel);
                viewModel.DisposeIfDisposable();
            }
        }
    }
}
