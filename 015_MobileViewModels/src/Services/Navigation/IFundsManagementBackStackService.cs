/*
 * Builds the available funds management back stack from optional parameters, with cancellation.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.ViewModels.Services.Navigation;

public interface IFundsManagementBackStackService
{
    Task<IBackStackConfiguration> GetAvailableBackStack(object? parameters, IPublicCancellationToken publicCancellationToken);
}
