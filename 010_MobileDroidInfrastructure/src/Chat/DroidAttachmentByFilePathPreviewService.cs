using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Webkit;
using Mobile.Domain.Chat.Attachments;
using Mobile.Domain.Services;

namespace Mobile.Droid.Infrastructure.Chat
{
	/// <summary>
	/// Opens an attachment stored at a file path in an app the user picks (Android before 10, where
	/// files are shared by path): reading storage must be allowed first.
	/// </summary>
	public class DroidAttachmentByFilePathPreviewService : IAttachmentPreviewService
	{
		private readonly Lazy<IAppPermissionsService> _appPermissionsService;

		public DroidAttachmentByFilePathPreviewService(Lazy<IAppPermissionsService> appPermissionsService)
		{
			_appPermissionsService = appPermissionsService;
		}

		public async Task PreviewAsync(string fileLocation)
		{
			if (!await _appPermissionsService.Value.RequestStorageReadAsync())
			{
				return;
			}

			var uri = Android.Net.Uri.FromFile(new Java.IO.File(fileLocation));
			var extension = MimeTypeMap.GetFileExtensionFromUrl(uri.ToString());
			var mimeType = MimeTypeMap.Singleton?.GetMimeTypeFromExtension(extension?.ToLowerInvariant()) ?? "*/*";

			var intent = new Intent(Intent.ActionView);
			intent.SetDataAndType(uri, mimeType);
			intent.SetFlags(ActivityFlags.GrantReadUriPermission);

			var chooserIntent = Intent.CreateChooser(intent, string.Empty);
			chooserIntent?.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
			Android.App.Application.Context.StartActivity(chooserIntent);
		}
	}
}
