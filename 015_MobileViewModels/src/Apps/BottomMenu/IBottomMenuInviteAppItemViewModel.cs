/*
 * Declares the contract for the bottom menu's invite item: a read-only caption, on top of the
 * shared bottom menu item contract, with property-change notification and disposal.
 */
using System;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Analytic;
using Mobile.Domain.Invite;
using Mobile.Domain.Repositories;
using Mobile.Domain.Services;
using Mobile.Domain.Services.App;
using Mobile.Domain.Services.Apps;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Navigation;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.BottomMenu
{
    public interface IBottomMenuInviteAppItemViewModel : INotifyPropertyChanged, IDisposable, IBottomMenuItemViewModel
    {
        string Caption { get; }
    }
}
