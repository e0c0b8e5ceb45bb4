/*
 * Picks a chat attachment storage implementation once, based on the Android API level, and
 * delegates every save, existence check, open preparation and content read to it. Below API 29,
 * files go through the file service at a location from the location provider. From 29 on, they go
 * through temporary shared files, the MediaStore downloads collection and a memento.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Core.Tools.FileManagement;
using Mobile.Domain.Chat.Attachments;
using Mobile.Droid.Infrastructure.Chat.Attachments;
using Mobile.Droid.Infrastructure.Services.File;
using Mobile.Infrastructure.Chat.Attachments;

namespace Mobile.Droid.miriNex.Services;

public sealed class ChatAttachmentStorageProvider : IChatAttachmentStorage
{
	public ChatAttachmentStorageProvider(Lazy<IFileService> fileServiceLazy,
		Lazy<IChatAttachmentStorageLocationProvider> storageLocationProviderLazy,
		Lazy<ITemporarySharedFilesService> temporarySharedFilesServiceLazy,
		Lazy<IMediaStoreDownloadsCollectionService> mediaStoreDownloadsCollectionServiceLazy,
		Lazy<ChatAttachmentsMemento> mementoLazy)
	{
		// Only the lazies needed by the chosen branch are resolved here; the memento is passed on
		// still lazy to the MediaStore variant.
		if ((int)Build.VERSION.SdkInt < 29)
		{
			_implementation = new ChatAttachmentStorage(fileServiceLazy.Value, storageLocationProviderLazy.Value);

			return;
		}

		_implementation = new MediaStoreDroidChatAttachmentStorage(temporarySharedFilesServiceLazy.Value,
			mediaStoreDownloadsCollectionServiceLazy.Value, mementoLazy);
	}

	public Task SaveAsync(string fileName, byte[] bytes)
	{
		return _implementation.SaveAsync(fileName, bytes);
	}

	public bool FileExists(string fileName)
	{
		return _implementation.FileExists(fileName);
	}

	public Task<string> PrepareFileToOpen(string fileName)
	{
		return _implementation.PrepareFileToOpen(fileName);
	}

	public Task<byte[]> GetContentAsync(string fileName)
	{
		return _implementation.GetContentAsync(fileName);
	}

	private readonly IChatAttachmentStorage _implementation;
}
