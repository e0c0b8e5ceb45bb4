namespace Mobile.Droid.Infrastructure.Services.FileProvider
{
	/// <summary>
	/// Content URIs, through the app's file provider, for files other apps may open.
	/// </summary>
	public interface IFileProviderWrapper
	{
		string GetUriForFile(string filePath);
	}
}
