/*
 * Bottom menu state: whether the menu is visible, and a UI-thread collection of the items
 * currently visible.
 */
using System;
using System.ComponentModel;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.BottomMenu;

public interface IBottomMenuViewModel : INotifyPropertyChanged, IDisposable
{
    bool IsVisible { get; }

    IUIThreadCollection<IBottomMenuItemViewModel> VisibleBottomItems { get; }
}
