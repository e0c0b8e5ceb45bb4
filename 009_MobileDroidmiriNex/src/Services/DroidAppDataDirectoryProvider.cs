/*
 * Supplies the app's private files and cache directory paths. Each is computed once per process
 * through a static Lazy that all instances share.
 */
using System;
using Android.App;
using Microsoft.Maui.Storage;
using Mobile.Infrastructure.FileManagement;

namespace Mobile.Droid.miriNex.Services;

public sealed class DroidAppDataDirectoryProvider : IAppDataDirectoryProvider
{
	public string AppDataDirectory => _appDataDirectoryLazy.Value;
	public string CacheDirectory => _cacheDirectoryLazy.Value;

	private static readonly Lazy<string> _appDataDirectoryLazy = new Lazy<string>(GetAppDataDirectory);
	private static readonly Lazy<string> _cacheDirectoryLazy = new Lazy<string>(GetCacheDirectory);

	private static string GetAppDataDirectory()
	{
		// Falls back to MAUI's FileSystem path when the Android context returns no directory.
		return Application.Context.FilesDir?.AbsolutePath ?? FileSystem.AppDataDirectory;
	}

	private static string GetCacheDirectory()
	{
		return Application.Context.CacheDir?.AbsolutePath ?? FileSystem.CacheDirectory;
	}
}
