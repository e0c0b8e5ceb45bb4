/*
 * Describes the main page as a set of read-only child view models for its menus, panels, progress
 * overlay and action button, plus a base address string for the algo app. Bindings watch it
 * through property change notification, and disposal is part of the contract.
 */
using System;
using Mobile.Domain.Algo;
using Mobile.Domain.Application;
using Mobile.ViewModels.Apps.Algo;
using Mobile.ViewModels.Apps.BottomMenu;
using Mobile.ViewModels.Apps.Menu;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Controls.BalanceLine;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Notifications;
using Core.Tools.Threading.SafeFields;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps;

public interface IMainPageViewModel : INotifyPropertyChanged, IDisposable
{
    IMenuViewModel MenuViewModel { get; }
    IFluidOnBoardingRibbonViewModel FluidOnBoardingRibbonViewModel { get; }
    INotificationPanelViewModel NotificationPanelViewModel { get; }
    IBalanceLineViewModel BalanceLineViewModel { get; }
    IFullScreenProgressViewModel FullScreenProgressViewModel { get; }
    IBottomMenuViewModel BottomMenuViewModel { get; }
    IGlobalActionButtonWrapperViewModel GlobalActionButtonWrapperViewModel { get; }
    string AlgoAppBaseUrl { get; }
}
