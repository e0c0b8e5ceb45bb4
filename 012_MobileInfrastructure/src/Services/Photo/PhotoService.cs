/*
 * Turns a photo from the camera or the gallery into an in-memory IFile through the injected plugin
 * wrapper. Public calls must run on the UI thread. The wrapper returns a file wrapper, MakeFile
 * copies its stream into a byte array, and the wrapper is disposed after the copy. Every failure
 * returns null, and permission errors also raise the matching event.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Exceptions;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Async;
using Mobile.Domain.Services.Files;
using Mobile.ViewModels.Services.Files;
namespace Mobile.Infrastructure.Services.Photo;
[Export(typeof(IPhotoService))]
public class PhotoService:AsyncInitializationObject,IPhotoService
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PhotoService));

	private readonly IPhotoPluginWrapper _photoPluginWrapper;

	public PhotoService(IPhotoPluginWrapper photoPluginWrapper)
	{
		_photoPluginWrapper=photoPluginWrapper;
	}

	public event Action TakePhotoPermissionRequestFailed;

	public event Action PickPhotoPermissionRequestFailed;

	public bool IsTakePhotoAvailable => _photoPluginWrapper.IsTakePhotoAvailable;

	public bool IsPickPhotoAvailable => _photoPluginWrapper.IsPickPhotoAvailable;

	public async Task<IFile> TakePhotoAsync(IPublicCancellationToken a)
	{
		ThreadAssert.IsUI();

		try
		{
			// A null wrapper, when the picker returned nothing, flows into MakeFile, which returns
			// null. The using disposes the wrapper only after the awaited copy below finishes.
			using var file=await _photoPluginWrapper.TakePhotoAsync();
			return await MakeFile(file);
		}
		catch(PhotoPluginPermissionException e)
		{
			_logger.Warn(e);
			// Subscribers can show a permission hint here. The method still returns null, so the
			// result alone cannot tell a refusal from a cancellation.
			TakePhotoPermissionRequestFailed.Raise();

			return null;
		}
		catch(InvalidOperationException e)
		{
			_logger.Warn(e);

			return null;
		}
		catch(Exception e)
		{
			// Unexpected errors are swallowed as well, logged at Info with a DevError marker, so
			// the caller never sees an exception.
			_logger.Info(e);
			_logger.DevError("Exception was handled in TakePhotoAsync method.");

			return null;
		}
	}

	public async Task<IFile> PickPhotoAsync(IPublicCancellationToken a)
	{
		ThreadAssert.IsUI();

		try
		{
			using var file=await _photoPluginWrapper.PickPhotoAsync();

			return await MakeFile(file);
		}
		catch(PhotoPluginPermissionException e)
		{
			_logger.Warn(e);
			PickPhotoPermissionRequestFailed.Raise();

			return null;
		}
		catch(InvalidOperationException e)
		{
			_logger.Warn(e);

			return null;
		}
		catch(Exception e)
		{
			_logger.Info(e);
			_logger.DevError("Exception was handled in PickPhotoAsync method.");

			return null;
		}
	}

	protected override async Task InitializeAsync(IPublicCancellationToken cancellationToken)
	{
		ThreadAssert.IsUI();

		await base.InitializeAsync(cancellationToken);

		// Runs after base initialization. With the shown media picker wrapper,
		// IsTakePhotoAvailable stays false until this Initialize completes.
		await _photoPluginWrapper.Initialize().ContinueInBackgroundWhenCancelled(cancellationToken);
	}

	private static async Task<IFile> MakeFile(IPhotoFileWrapper file)
	{
		if(file==null)
			return null;

		// The whole photo is buffered in memory, and ToArray then copies it into the byte array
		// the File keeps.
		await using var memoryStream=new MemoryStream();

		await using var fileStream=await file.OpenReadAsync();
		await fileStream.CopyToAsync(memoryStream);

		return new Mobile.Domain.Services.Files.File(file.Name,memoryStream.ToArray());
	}
}
