using Android.Net;

namespace Mobile.Droid.miriNex.Services;

/// <summary>
/// MIME types of shared and downloaded files, from a URI, a file name, and back to an extension.
/// </summary>
public interface IMimeTypeDetectionService
{
	string GetMimeTypeFromUri(Uri uri);

	string GetMimeTypeFromFileName(string fileName);

	/// <summary>
	/// The extension with its dot (".pdf"), or null for an unknown type.
	/// </summary>
	string GetExtensionFromMimeType(string mimeType);
}
