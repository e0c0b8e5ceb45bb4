using System;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.User;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Analytic;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Accounts;

/// <summary>
/// An items comparer for account view models, with a two-argument Compare. It follows the usual
/// comparer contract: negative, zero or positive for less, equal or greater.
/// </summary>
public interface ITradingAccountsComparer : IItemsComparer<ITradingAccountViewModel>
{
    int Compare(ITradingAccountViewModel leftViewModel, ITradingAccountViewModel rightViewModel);
}
