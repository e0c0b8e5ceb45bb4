/*
 * Describes the blotter's error view: an error code as a value source, a message that may be null,
 * and a method called when the current culture changes.
 */
using System;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Localization;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.Blotter
{
    public interface IBlotterErrorViewModel : INotifyPropertyChanged, IDisposable
    {
        IValueSource<int?> ErrorCodeValueSource { get; }
        string? ErrorMessage { get; }
        void OnCurrentCultureChanged();
    }
}
