using System.IO;
using System.Threading.Tasks;
using Core.Tools.FileManagement;
using Mobile.Domain.Chat.Attachments;

namespace Mobile.Infrastructure.Chat.Attachments
{
	/// <summary>
	/// Keeps chat attachments as files, by name, in the folder the location provider gives.
	/// </summary>
	public sealed class ChatAttachmentStorage : IChatAttachmentStorage
	{
		private readonly IFileService _fileService;
		private readonly IChatAttachmentStorageLocationProvider _locationProvider;

		public ChatAttachmentStorage(IFileService fileService, IChatAttachmentStorageLocationProvider locationProvider)
		{
			_fileService = fileService;
			_locationProvider = locationProvider;
		}

		public Task SaveAsync(string fileName, byte[] bytes)
		{
			_fileService.CreateDirectoryIfNeeded(_locationProvider.Location);
			return _fileService.WriteAllBytesAsync(GetPath(fileName), bytes);
		}

		public bool FileExists(string fileName) => _fileService.FileExists(GetPath(fileName));

		/// <summary>
		/// The file is opened where it is kept, so its path is returned.
		/// </summary>
		public Task<string> PrepareFileToOpen(string fileName) => Task.FromResult(GetPath(fileName));

		public Task<byte[]> GetContentAsync(string fileName) => Task.FromResult(_fileService.ReadAllBytes(GetPath(fileName)));

		private string GetPath(string fileName) => Path.Combine(_locationProvider.Location, fileName);
	}
}
