/*
 * Holds the tab view models that a funds management page shows. It must be disposed, and
 * FundsManagementViewModel does this itself.
 */
using System;
using Mobile.ViewModels.Apps.FundsManagementApp.Deposit;
using Mobile.ViewModels.Apps.FundsManagementApp.Withdrawal;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Navigation.Registry;

namespace Mobile.ViewModels.Apps.FundsManagementApp;

public interface IFundsManagementTabsProvider : IDisposable
{
    ITabViewModel[] Tabs { get; }
}
