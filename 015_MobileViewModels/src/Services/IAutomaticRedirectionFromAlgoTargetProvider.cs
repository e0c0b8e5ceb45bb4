/*
 * Checks asynchronously and cancellably whether a redirection away from algo is needed, and
 * exposes a ready status.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;

namespace Mobile.ViewModels.Services;

public interface IAutomaticRedirectionFromAlgoTargetProvider : IReadyStatusProvider
{
    Task<bool> CheckIfRedirectionFromAlgoNeeded(IPublicCancellationToken cancellationToken);
}
