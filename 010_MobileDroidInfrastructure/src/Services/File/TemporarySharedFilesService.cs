using System.IO;
using Core.Container;

namespace Mobile.Droid.Infrastructure.Services.File
{
	[Export(InstanceKind.Singleton, typeof(ITemporarySharedFilesService))]
	public class TemporarySharedFilesService : ITemporarySharedFilesService
	{
		private const string FolderName = "shared";

		private string FolderPath => Path.Combine(Android.App.Application.Context.CacheDir.AbsolutePath, FolderName);

		/// <summary>
		/// The folder is created when missing; only the file's name is kept, so a path cannot leave
		/// the folder.
		/// </summary>
		public string GetTemporaryFilePath(string fileName)
		{
			Directory.CreateDirectory(FolderPath);
			return Path.Combine(FolderPath, Path.GetFileName(fileName));
		}

		public void Clear()
		{
			if (Directory.Exists(FolderPath))
			{
				Directory.Delete(FolderPath, true);
			}
		}
	}
}
