/*
 * Declares taking or picking a photo as an IFile, each with a cancellation token. It also declares
 * a flag telling whether each is available, an event for each failed permission request, and
 * asynchronous initialization.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Async;
using Mobile.Domain.Services.Files;

namespace Mobile.Infrastructure.Services.Photo;

public interface IPhotoService : IAsyncInitializationObject
{
	event Action TakePhotoPermissionRequestFailed;
	event Action PickPhotoPermissionRequestFailed;
	bool IsTakePhotoAvailable { get; }
	bool IsPickPhotoAvailable { get; }
	Task<IFile> TakePhotoAsync(IPublicCancellationToken a);
	Task<IFile> PickPhotoAsync(IPublicCancellationToken a);
}
