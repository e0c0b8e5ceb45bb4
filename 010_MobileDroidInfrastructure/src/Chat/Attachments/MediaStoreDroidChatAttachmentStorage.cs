using System;
using System.IO;
using System.Threading.Tasks;
using Mobile.Domain.Chat.Attachments;
using Mobile.Droid.Infrastructure.Services.File;

namespace Mobile.Droid.Infrastructure.Chat.Attachments
{
	/// <summary>
	/// Keeps chat attachments in the device's Downloads collection (Android 10 and later, where apps
	/// cannot write the public folder directly). The memento remembers the URI saved for each file name.
	/// </summary>
	public sealed class MediaStoreDroidChatAttachmentStorage : IChatAttachmentStorage
	{
		private readonly ITemporarySharedFilesService _temporarySharedFilesService;
		private readonly IMediaStoreDownloadsCollectionService _downloadsCollectionService;
		private readonly Lazy<ChatAttachmentsMemento> _mementoLazy;

		public MediaStoreDroidChatAttachmentStorage(ITemporarySharedFilesService temporarySharedFilesService,
			IMediaStoreDownloadsCollectionService downloadsCollectionService, Lazy<ChatAttachmentsMemento> mementoLazy)
		{
			_temporarySharedFilesService = temporarySharedFilesService;
			_downloadsCollectionService = downloadsCollectionService;
			_mementoLazy = mementoLazy;
		}

		public async Task SaveAsync(string fileName, byte[] bytes)
		{
			var uri = await _downloadsCollectionService.AddFile(fileName, bytes);
			if (uri != null)
			{
				_mementoLazy.Value.Attachments[fileName] = uri;
			}
		}

		public bool FileExists(string fileName) => TryGetUri(fileName) is { } uri && _downloadsCollectionService.IsUriAvailable(uri);

		/// <summary>
		/// Other apps open a copy in the shared temporary folder; its path is returned.
		/// </summary>
		public async Task<string> PrepareFileToOpen(string fileName)
		{
			var content = await GetContentAsync(fileName);
			var path = _temporarySharedFilesService.GetTemporaryFilePath(fileName);
			await File.WriteAllBytesAsync(path, content);
			return path;
		}

		public Task<byte[]> GetContentAsync(string fileName)
		{
			var uri = TryGetUri(fileName) ?? throw new FileNotFoundException("The attachment is not in the Downloads collection.", fileName);
			return _downloadsCollectionService.GetContent(uri);
		}

		private string TryGetUri(string fileName) => _mementoLazy.Value.Attachments.TryGetValue(fileName, out var uri) ? uri : null;
	}
}
