/*
 * Implements the photo plugin wrapper over MAUI MediaPicker. Each returned FileResult is wrapped,
 * and platform permission errors become PhotoPluginPermissionException so PhotoService can raise
 * its permission events. Calls must run on the UI thread.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
namespace Mobile.Infrastructure.Services.Photo;
[Export(typeof(IPhotoPluginWrapper))]
public class XamarinEssentialsMediaPickerWrapper:IPhotoPluginWrapper
{
	/// <summary>
	/// Stays false until Initialize copies MediaPicker.IsCaptureSupported.
	/// </summary>
	public bool IsTakePhotoAvailable
	{
		get;
		private set;
	}

	public bool IsPickPhotoAvailable => true;

	public Task<bool> Initialize()
	{
		ThreadAssert.IsUI();

		IsTakePhotoAvailable=MediaPicker.IsCaptureSupported;

		return Task.FromResult(true);
	}

	public async Task<IPhotoFileWrapper> TakePhotoAsync()
	{
		ThreadAssert.IsUI();

		try
		{
			var fileBaseAsync=await MediaPicker.CapturePhotoAsync();

			// A cancelled capture gives null, which is passed on as null.
			return fileBaseAsync!=null
				? new FileResultWrapper(fileBaseAsync)
				: null;
		}
		catch(PermissionException e)
		{
			throw new PhotoPluginPermissionException(e.Message);
		}
		catch(FeatureNotSupportedException e)
		{
			// An unsupported feature is also reported as a permission failure, so PhotoService
			// raises TakePhotoPermissionRequestFailed for it.
			throw new PhotoPluginPermissionException("Taking photo right now is not available. Reason: "+e.Message);
		}
	}

	public async Task<IPhotoFileWrapper> PickPhotoAsync()
	{
		ThreadAssert.IsUI();

		try
		{
			// Only PermissionException is translated here; any other error reaches PhotoService's
			// general handlers.
			var fileBaseAsync=await MediaPicker.PickPhotoAsync();

			return fileBaseAsync!=null
				? new FileResultWrapper(fileBaseAsync)
				: null;
		}
		catch(PermissionException e)
		{
			throw new PhotoPluginPermissionException(e.Message);
		}
	}
}
