/*
 * Works out the funds management action from optional parameters in two ways: an awaited lookup of
 * the available action that can be cancelled by a token, and a calculation chosen by a
 * FundsManagementActionMode that takes no token.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Extensions;
using Mobile.Domain.Parameters;

namespace Mobile.ViewModels.Services.Navigation;

public interface IFundsManagementActionCalculator
{
    Task<FundsManagementAction> GetAvailableFundsManagementAction(object? parameters, IPublicCancellationToken publicCancellationToken);

    Task<FundsManagementAction> Calculate(object? parameters, FundsManagementActionMode mode);
}
