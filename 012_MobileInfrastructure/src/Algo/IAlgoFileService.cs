/*
 * Checks files for the algo format and asynchronously requests an algorithm id for one, which may
 * be null.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Services.Files;

namespace Mobile.Infrastructure.Algo;

public interface IAlgoFileService
{
    bool CheckIfAlgoFile(IFile algoFile);
    Task<long?> RequestAlgorithmId(IFile file, IPublicCancellationToken cancellationToken);
}
