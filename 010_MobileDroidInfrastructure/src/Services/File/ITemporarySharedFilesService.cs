namespace Mobile.Droid.Infrastructure.Services.File
{
	/// <summary>
	/// A folder in the app's cache for files handed to other apps (shared or opened); emptied on
	/// request.
	/// </summary>
	public interface ITemporarySharedFilesService
	{
		string GetTemporaryFilePath(string fileName);

		void Clear();
	}
}
