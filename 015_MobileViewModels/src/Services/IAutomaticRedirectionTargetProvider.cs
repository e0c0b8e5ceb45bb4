/*
 * Given the app being navigated to and its parameters, returns asynchronously a nullable app kind
 * to redirect to instead.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Services.App;

namespace Mobile.ViewModels.Services;

public interface IAutomaticRedirectionTargetProvider
{
    Task<AppKind?> CheckIfRedirectionNeeded(AppKind appToNavigateTo, object parameters, IPublicCancellationToken cancellationToken);
}
