/*
 * Page base that is navigatable, asynchronously initialized, validated and disposable, with an
 * initialized flag.
 */
using System;
using Mobile.Domain.Async;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Base;

public interface IPageViewModel : INavigatableViewModel, IAsyncInitialization, IViewModelWithValidation, IDisposable
{
    bool IsInitialized { get; }
}
