/*
 * Navigates to an app kind; parameters and token default to null when left out.
 */
using Mobile.Domain.Services.App;
using Core.Tools.Cancellation;
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Services.Navigation
{
	public interface IMultiAppNavigationService
	{
		Task NavigateTo(AppKind appKind, object parameters = null, IPublicCancellationToken cancellationToken = null);
	}
}
