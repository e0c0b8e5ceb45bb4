/*
 * Writes, checks and reads files in the shared Downloads collection through MediaStore and the
 * content resolver. AddFile inserts a row whose display name and MIME type come from the file
 * name, writes the bytes to the URI that comes back, and returns that URI as a string.
 * IsUriAvailable and GetContent take such strings later. Each method returns null or false when
 * parsing, insertion or opening a stream yields nothing.
 */
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Android.Database;
using Android.OS;
using Android.Provider;
using Core.Tools.Extensions;
using Mobile.Droid.Infrastructure.Chat.Attachments;
using Mobile.Droid.miriNex.Services;

namespace Mobile.Droid.miriNex.Infrastructure.Chat
{
    public class MediaStoreDownloadsCollectionService : IMediaStoreDownloadsCollectionService
    {
        private readonly ContentResolver _contentResolver;
        private readonly IMimeTypeDetectionService _mimeTypeDetectionService;

        public MediaStoreDownloadsCollectionService(IDroidApplication droidApplication, IMimeTypeDetectionService mimeTypeDetectionService)
        {
            _mimeTypeDetectionService = mimeTypeDetectionService;
            _contentResolver = droidApplication.ContentResolver.NotNull();
        }

        public async Task<string?> AddFile(string fileName, byte[] bytes)
        {
            ContentValues contentValues = SetContentValues(fileName);

            Android.Net.Uri? contentUri = MediaStore.Downloads.ExternalContentUri!;
            // Insert creates the entry and returns its content URI, which is where the bytes are
            // written next.
            Android.Net.Uri? newUri = _contentResolver.Insert(contentUri, contentValues);

            if (newUri is null)
                return null;

            await using Stream? stream = _contentResolver.OpenOutputStream(newUri);
            if (stream is null)
                return null;

            // The stream is disposed by the await using declaration when the method returns.
            await stream.WriteAsync(bytes, 0, bytes.Length);

            return newUri.ToString();
        }

        public bool IsUriAvailable(string uri)
        {
            var parsedUri = Android.Net.Uri.Parse(uri);

            if (parsedUri is null)
                return false;

            ICursor? cursor = _contentResolver.Query(parsedUri, null, null, null);

            // Counts the URI as available when the query returns at least one row.
            return cursor is not null && cursor.Count > 0;
        }

        public async Task<byte[]?> GetContent(string uri)
        {
            var parsedUri = Android.Net.Uri.Parse(uri);

            if (parsedUri is null)
                return null;

            // Despite its name, this is the input stream the content is read from.
            await using Stream? outputStream = _contentResolver.OpenInputStream(parsedUri);

            if (outputStream is null)
                return null;

            await using var memoryStream = new MemoryStream();
            await outputStream.CopyToAsync(memoryStream);

            return memoryStream.ToArray();
        }

        private ContentValues SetContentValues(string fileName)
        {
            // The MIME type is derived from the file name's extension by the detection service.
            var mimeType = _mimeTypeDetectionService.GetMimeTypeFromFileName(fileName);
            var contentValues = new ContentValues();
            contentValues.Put(MediaStore.IMediaColumns.DisplayName, fileName);
            contentValues.Put(MediaStore.IMediaColumns.MimeType, mimeType);

            return contentValues;
        }
    }
}
