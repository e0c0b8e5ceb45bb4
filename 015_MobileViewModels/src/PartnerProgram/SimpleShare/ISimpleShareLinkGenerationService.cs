/*
 * Produces a share link and exposes a ready status through IReadyStatusProvider.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.ViewModels.PartnerProgram.SimpleShare
{
    public interface ISimpleShareLinkGenerationService : IReadyStatusProvider
    {
        string GetLink();
    }
}
