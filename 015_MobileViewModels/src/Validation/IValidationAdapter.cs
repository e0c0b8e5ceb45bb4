/*
 * A validation bridge that is told of culture changes and of each property change before and after
 * it happens, with GetErrors, an ErrorsChanged event and disposal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Mobile.ViewModels.Validation;

public interface IValidationAdapter : IDisposable
{
    void OnCurrentCultureChanged();
    event Action? ErrorsChanged;
    void InvalidateErrors();
    void OnBeforePropertyChanged(string? propertyName);
    void OnAfterPropertyChanged(string? propertyName);
    IErrors GetErrors();
}
