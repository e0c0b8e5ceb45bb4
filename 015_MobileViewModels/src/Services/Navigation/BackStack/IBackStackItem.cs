using System;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Services.Navigation.BackStack;

/// <summary>
/// One screen in the back stack. Views find their item by Id; ViewModel is null until the view
/// model has been created, which ViewModelCreated announces.
/// </summary>
public interface IBackStackItem : IDisposable
{
    string Id { get; }

    Type ViewModelType { get; }

    object ViewModelParameter { get; }

    INavigatableViewModel ViewModel { get; }

    event Action ViewModelCreated;
}
