/*
 * Creates a tabs provider for a chosen tab set. FundsManagementViewModel passes Both and disposes
 * the provider itself.
 */
using System;
using Core.Container;
using Mobile.ViewModels.Apps.FundsManagementApp.Deposit;
using Mobile.ViewModels.Apps.FundsManagementApp.Withdrawal;
using Mobile.ViewModels.Services.Navigation.Registry;

namespace Mobile.ViewModels.Apps.FundsManagementApp;

public interface IFundsManagementTabsProviderFactory
{
    IFundsManagementTabsProvider Create(FundsManagementTabsSet fundsManagementTabsSet);
}
