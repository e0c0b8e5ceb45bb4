/*
 * Chooses an attachment preview implementation once, when it is constructed, based on the running
 * Android API level, and forwards every preview request to it. Below API 29 it uses the file-path
 * previewer; from 29 on it uses the URI previewer with MIME type detection.
 */
using System;
using Android.OS;
using Mobile.Domain.Chat.Attachments;
using Mobile.Domain.Services;
using Mobile.Droid.miriNex.Infrastructure.Chat;
using Mobile.Droid.Infrastructure.Chat;

namespace Mobile.Droid.miriNex.Services;

public sealed class AttachmentPreviewServiceProvider : IAttachmentPreviewService
{
	public AttachmentPreviewServiceProvider(Lazy<IAppPermissionsService> appPermissionsService,
		Lazy<IMimeTypeDetectionService> mimeTypeDetectionServiceLazy)
	{
		// API 29 is Android 10. The permissions service is handed on still lazy, while the MIME
		// detector is resolved right away, and only on the branch that needs it.
		if ((int)Build.VERSION.SdkInt < 29)
		{
			_implementation = new DroidAttachmentByFilePathPreviewService(appPermissionsService);
			return;
		}

		_implementation = new DroidAttachmentByUriPreviewService(mimeTypeDetectionServiceLazy.Value);
	}

	public System.Threading.Tasks.Task PreviewAsync(string fileLocation)
	{
		return _implementation.PreviewAsync(fileLocation);
	}

	private readonly IAttachmentPreviewService _implementation;
}
