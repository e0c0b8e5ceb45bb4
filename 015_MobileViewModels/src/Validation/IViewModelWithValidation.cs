/*
 * A view model that carries validation errors, with an ErrorsChanged event and RefreshErrors.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Validation;

public interface IViewModelWithValidation : IViewModel, INotifyPropertyChanged, IDisposable
{
    bool HasErrors { get; }
    IErrors Errors { get; }
    event Action? ErrorsChanged;
    void RefreshErrors();
}
