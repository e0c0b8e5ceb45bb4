/*
 * Describes the side menu: a navigation header, a UI-thread collection of menu items, enabled and
 * red circle flags, and an opened flag that the view can set. Initialize is a separate, explicit
 * call on the contract.
 */
using System;
using System.Threading;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.ApplicationVersion;
using Mobile.ViewModels.Apps.Menu.Items;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation.Factory;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.Menu
{
    public interface IMenuViewModel : INotifyPropertyChanged, IDisposable
    {
        INavigationHeaderViewModel NavigationHeaderViewModel { get; }
        IUIThreadCollection<IMenuItemViewModelBase> MenuItems { get; }
        bool IsEnabled { get; }
        bool IsOpened { get; set; }
        bool ShowRedCircle { get; }
        void Initialize();
    }
}
