/*
 * Asynchronously initialized source of files. Callers check availability, fetch one file with a
 * cancellation token, and listen for failed permission requests.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Async;

namespace Mobile.Domain.Services.Files
{
    public interface IFileAdapter : IAsyncInitializationObject
    {
        bool IsAvailable { get; }

        Task<IFile> GetAsync(IPublicCancellationToken publicCancellationToken);

        event Action PermissionRequestFailed;
    }
}
