/*
 * Menu entry for toggling log levels that exposes a title, the command that performs the toggle
 * and a nullable icon type. It does not extend the shared menu item base, and its icon property is
 * named IconType, not MenuIconType.
 */
using System;
using Core.Binding;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Application.Configuration;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Instrumentation;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Persistence;
using Mobile.ViewModels.TestTools;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.Menu.Items.LogLevels
{
    public interface IToggleLogLevelMenuItemViewModel : INotifyPropertyChanged, IDisposable
    {
        string Title { get; }
        IMobileCommand Command { get; }
        MenuIconType? IconType { get; }
    }
}
