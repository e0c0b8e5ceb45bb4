using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Net;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.Chat.Attachments;
using Mobile.Domain.Services.Files;
using Mobile.Droid.Infrastructure.Chat.Attachments;
using Mobile.Droid.miriNex.Services;
using Android.Database;
using File = Mobile.Domain.Services.Files.File;
using Uri = Android.Net.Uri;

namespace Mobile.Droid.miriNex.Infrastructure.Chat;

public class DroidSharedAttachmentReader : IDroidSharedAttachmentReader
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DroidSharedAttachmentReader));
    private readonly ContentResolver _contentResolver;
    private readonly IMimeTypeDetectionService _mimeTypeDetectionService;
    /// <summary>
    /// Each stored entry serves exactly one later lookup and is then removed. Example with one URI:
    /// the first call loads and stores, the second returns the cached file and removes it, and the
    /// third loads again.
    /// </summary>
    private readonly Dictionary<string, IFile> _singleUseCache = new();

    public DroidSharedAttachmentReader(IDroidApplication droidApplication,
        IMimeTypeDetectionService mimeTypeDetectionService)
    {
        _mimeTypeDetectionService = mimeTypeDetectionService;
        _contentResolver = droidApplication.ContentResolver.NotNull();
    }

    public IFile? GetFile(string uri)
    {
        IFile? cachedFile = GetFromCache(uri);

        if (cachedFile != null)
            return cachedFile;

        return GetFromContentResolver(uri);
    }

    public bool IsOctetStream(string uri)
    {
        Uri parsedUri = ParseUri(uri);
        var mimeType = _mimeTypeDetectionService.GetMimeTypeFromUri(parsedUri);

        // Exact string comparison against the generic binary MIME type.
        return mimeType == "application/octet-stream";
    }

    private IFile? GetFromCache(string uri)
    {
        // On a miss, file is left null and null is returned.
        if (_singleUseCache.TryGetValue(uri, out IFile file))
            _singleUseCache.Remove(uri);

        return file;
    }

    private IFile? GetFromContentResolver(string uri)
    {
        try
        {
            Uri parsedUri = ParseUri(uri);
            string fileName = GetFileName(parsedUri);
            byte[] fileData = GetFileData(parsedUri);

            File file = CreateFile(fileName, fileData);
            // Add cannot collide here because this path runs only after a cache miss for the same
            // key.
            AddToCache(uri, file);
            return file;
        }
        catch (Exception e)
        {
            _logger.Warn(e, $"Exception on load file by uri: [{uri}]");
            _logger.Error("Could not load a file for sharing from other apps");
            return null;
        }
    }

    private Uri ParseUri(string uri)
    {
        var parsedUri = Android.Net.Uri.Parse(uri);

        if (parsedUri is null)
            throw new Exception("Could not parse uri");

        return parsedUri;
    }

    /// <summary>
    /// When the resolver lookup fails, the name is built from the URI; if that gives nothing, the
    /// original exception is rethrown.
    /// </summary>
    private string GetFileName(Uri uri)
    {
        try
        {
            return GetFileNameWithContentResolver(uri);
        }
        catch (Exception)
        {
            _logger.Info("CTXM-9019 Could not get file name with contentResolver, will try to extract name from uri");

            string? nameFromFilePath = GetFileNameFromUri(uri);

            if (nameFromFilePath.HasChars())
                return nameFromFilePath;

            throw;
        }
    }

    private string GetFileNameWithContentResolver(Uri uri)
    {
        ICursor? cursor = null;

        try
        {
            string[] projectionFields = ["_display_name"];
            cursor = _contentResolver.Query(uri, projectionFields, null, null, null);

            if (cursor is null)
                throw new Exception("Could not query cursor");

            int columnIndex = cursor.GetColumnIndex(projectionFields[0]);
            // MoveToFirst returning false means the query produced no rows.
            if (cursor.MoveToFirst() == false)
                throw new Exception("Could not get file name from cursor");

            var fileName = cursor.GetString(columnIndex);
            if (fileName is null)
                throw new Exception("Could not get file name from cursor");

            return fileName;
        }
        finally
        {
            // The cursor is closed on both success and exception.
            cursor?.Close();
        }
    }

    private string? GetFileNameFromUri(Uri uri)
    {
        if (uri.Path is null)
            return null;

        // The Java file object is used only to take the last path segment as a name.
        using var file = new Java.IO.File(uri.Path);
        string? fileName = file.Name;

        if (!fileName.HasChars())
            return null;

        string? extension = GetExtensionFromUri(uri);

        if (!extension.HasChars())
            return null;

        // Example: path "/x/report" with MIME-derived extension "pdf" gives "report.pdf".
        if (!fileName.EndsWith(extension))
            fileName = $"{fileName}.{extension}";

        _logger.Info($"HandleIntent fileName: {fileName}");
        return fileName;
    }

    private string GetExtensionFromUri(Uri uri)
    {
        if (uri.ToString()?.StartsWith("file://") is true)
            return Path.GetExtension(uri.Path);

        var mimeType = _mimeTypeDetectionService.GetMimeTypeFromUri(uri);
        if (!mimeType.HasChars())
            return null!;

        return _mimeTypeDetectionService.GetExtensionFromMimeType(mimeType);
    }

    /// <summary>
    /// Reads the entire stream into memory, then disposes both streams.
    /// </summary>
    private byte[] GetFileData(Uri uri)
    {
        using Stream? stream = _contentResolver.OpenInputStream(uri);

        if (stream is null)
            throw new Exception("Could not open input stream");

        using var ms = new MemoryStream();

        stream.CopyTo(ms);

        return ms.ToArray();
    }

    private static File CreateFile(string fileName, byte[] fileData)
    {
        return new File(fileName, fileData);
    }

    private void AddToCache(string uri, IFile file)
    {
        _singleUseCache.Add(uri, file);
    }
}
