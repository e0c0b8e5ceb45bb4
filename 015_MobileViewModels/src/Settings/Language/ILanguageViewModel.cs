/*
 * Describes one selectable language entry: its display name, its culture name and whether it is
 * currently selected, with change notification and disposal.
 */
using System;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Settings.Language
{
    public interface ILanguageViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        string DisplayName { get; }
        string CultureName { get; }
        bool IsSelected { get; }
    }
}
