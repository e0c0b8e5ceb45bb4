/*
 * Builds the back stack for an app kind and its app view model parameter, with cancellation.
 */
using Mobile.Domain.Services.App;
using Core.Tools.Cancellation;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Services.Navigation
{
	public interface IMultiAppBackStackService
	{
		Task<IBackStackConfiguration> GetBackStack(AppKind appKind, object appViewModelParameter, IPublicCancellationToken publicCancellationToken);
	}
}
