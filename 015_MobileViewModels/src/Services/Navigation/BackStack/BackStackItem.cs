using System;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Services.Navigation.BackStack;

/// <summary>
/// A back stack entry with a unique id. Disposing it disposes its view model once; a view model
/// set after that is disposed at once. A view model the item does not own (one the container
/// shares) outlives it and is never disposed.
/// </summary>
public sealed class BackStackItem : IBackStackItem
{
    private INavigatableViewModel _viewModel;
    private bool _isDisposed;
    private readonly bool _ownsViewModel;

    public BackStackItem(Type viewModelType, object viewModelParameter, bool ownsViewModel = true)
    {
        Id = Guid.NewGuid().ToString("N");
        ViewModelType = viewModelType;
        ViewModelParameter = viewModelParameter;
        _ownsViewModel = ownsViewModel;
    }

    public string Id { get; }

    public Type ViewModelType { get; }

    public object ViewModelParameter { get; }

    public INavigatableViewModel ViewModel => _viewModel;

    public event Action ViewModelCreated;

    private IDisposable OwnedViewModel => _ownsViewModel ? _viewModel as IDisposable : null;

    public void SetViewModel(INavigatableViewModel viewModel)
    {
        _viewModel = viewModel;
        if (_isDisposed)
        {
            OwnedViewModel?.Dispose();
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
        OwnedViewModel?.Dispose();
    }
}
