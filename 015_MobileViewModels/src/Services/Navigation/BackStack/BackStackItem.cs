using System;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Services.Navigation.BackStack;

/// <summary>
/// A back stack entry with a unique id. Disposing it disposes its view model once; a view model
/// set after that is disposed at once.
/// </summary>
public sealed class BackStackItem : IBackStackItem
{
    private INavigatableViewModel _viewModel;
    private bool _isDisposed;

    public BackStackItem(Type viewModelType, object viewModelParameter)
    {
        Id = Guid.NewGuid().ToString("N");
        ViewModelType = viewModelType;
        ViewModelParameter = viewModelParameter;
    }

    public string Id { get; }

    public Type ViewModelType { get; }

    public object ViewModelParameter { get; }

    public INavigatableViewModel ViewModel => _viewModel;

    public event Action ViewModelCreated;

    public void SetViewModel(INavigatableViewModel viewModel)
    {
        _viewModel = viewModel;
        if (_isDisposed)
        {
            (viewModel as IDisposable)?.Dispose();
            return;
        }

        ViewModelCreated.Raise();
    }

    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;
        (_viewModel as IDisposable)?.Dispose();
    }
}
