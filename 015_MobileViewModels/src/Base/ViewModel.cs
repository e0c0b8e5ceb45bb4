using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Core.Binding.BindingsServices;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.TestInstrumentation;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Base;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reactive.Disposables;
using System.Runtime.CompilerServices;

public class ViewModel : MemoryTrackingObject, IViewModel
{
    /// <summary>
    /// One shared instance with an empty name, which binding listeners read as "every property
    /// changed".
    /// </summary>
    static readonly PropertyChangedEventArgs _allPropertiesChanged = new PropertyChangedEventArgs(string.Empty);
    private readonly Action<PropertyChangedEventArgs> _raisePropertyChangedPrivateAction;

    protected readonly CompositeDisposable CompositeDisposable = new CompositeDisposable();

    protected ViewModel()
        : base()
    {
        // The method-group delegate is created once here, so each dispatch to the UI thread reuses
        // it.
        _raisePropertyChangedPrivateAction = RaisePropertyChangedPrivate;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    void IViewModel.RaisePropertyChanged(string propertyName)
    {
        this.RaisePropertyChanged(propertyName);
    }

    protected void RaisePropertyChanged([CallerMemberName]string? propertyName = "")
    {
        var args = new PropertyChangedEventArgs(propertyName);

        this.RaisePropertyChanged(args);
    }

    protected virtual void RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
    {
        if (ViewModelSettings.AlwaysRaiseOnPropertyChangedOnUIThread)
        {
            // With no subscribers, queuing work on the UI thread is skipped.
            if (PropertyChanged == null)
            {
                return;
            }

            MvxUIThreadDispatcher.RequestUIThreadAction(_raisePropertyChangedPrivateAction, changedArgs);
        }
        else
        {
            PropertyChanged?.Invoke(this, changedArgs);
        }
    }

    protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
    {
        var name = PropertyNameExtensionMethods.GetPropertyNameFromExpression(this, property);
        this.RaisePropertyChanged(name);
    }

    protected virtual void RaiseAllPropertiesChanged()
    {
        this.RaisePropertyChanged(_allPropertiesChanged);
    }

    private void RaisePropertyChangedPrivate(PropertyChangedEventArgs changedArgs)
    {
        // Subscribers may change before the queued call runs, so the handler is read at run time
        // and copied to a local before invoking.
        var handler = PropertyChanged;
        handler?.Invoke(this, changedArgs);
    }

    /// <summary>
    /// Sets the property.
    /// <remarks>
    /// If the values are different and a PropertyChanged event is attempted to be fired.
    /// this method will attempt to invoke the event on the UI thread.
    /// </remarks>
    /// </summary>
    /// <returns><c>true</c>, if property was set, <c>false</c> otherwise.</returns>
    /// <param name="storage">Storage.</param>
    /// <param name="value">Value.</param>
    /// <param name="propertyName">Name of the property used to notify listeners. This
    /// value is optional and can be provided automatically when invoked from compilers
    /// that support <see cref="CallerMemberNameAttribute"/>.</param>
    /// <typeparam name="T">The type of the property that changed.</typeparam>
    protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName]string? propertyName = "")
    {
        // An equal value returns false and raises no event.
        if (EqualityComparer<T>.Default.Equals(storage, value))
        {
            return false;
        }

        storage = value;
        this.RaisePropertyChanged(propertyName);

        return true;
    }

    /// <param name="storage">Storage.</param>
    /// <param name="value">Value.</param>
    /// <param name="propertyName">Property name.</param>
    protected void SetProperty<T>(ref T? storage, T? value, [CallerMemberName]string? propertyName = "") where T : struct
    {
        // Two nulls count as equal; null against a value does not.
        if (Nullable.Equals(storage, value))
        {
            return;
        }

        storage = value;
        RaisePropertyChanged(propertyName);

        return;
    }

    public virtual void Dispose()
    {
        // Disposes everything added so far; items added afterwards are disposed immediately.
        this.CompositeDisposable.Dispose();
    }
}
