using System.IO;
using Android.Webkit;
using Application = Android.App.Application;
using Uri = Android.Net.Uri;

namespace Mobile.Droid.miriNex.Services;

/// <summary>
/// A content URI is asked of its provider; anything else, and a provider that does not know, is
/// judged by the file extension. Unknown types are binary data (application/octet-stream).
/// </summary>
public sealed class MimeTypeDetectionService : IMimeTypeDetectionService
{
	private const string OctetStream = "application/octet-stream";

	public string GetMimeTypeFromUri(Uri uri)
	{
		if (uri == null)
		{
			return OctetStream;
		}

		if (uri.Scheme == "content")
		{
			var type = Application.Context.ContentResolver?.GetType(uri);
			if (!string.IsNullOrEmpty(type))
			{
				return type;
			}
		}

		return GetMimeTypeFromExtension(MimeTypeMap.GetFileExtensionFromUrl(uri.ToString()));
	}

	public string GetMimeTypeFromFileName(string fileName)
		=> GetMimeTypeFromExtension(Path.GetExtension(fileName ?? string.Empty).TrimStart('.'));

	public string GetExtensionFromMimeType(string mimeType)
	{
		var extension = MimeTypeMap.Singleton?.GetExtensionFromMimeType(mimeType);
		return string.IsNullOrEmpty(extension) ? null : "." + extension;
	}

	private static string GetMimeTypeFromExtension(string extension)
	{
		if (string.IsNullOrEmpty(extension))
		{
			return OctetStream;
		}

		return MimeTypeMap.Singleton?.GetMimeTypeFromExtension(extension.ToLowerInvariant()) ?? OctetStream;
	}
}
