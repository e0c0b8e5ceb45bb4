/*
 * Wraps System.IO file and directory calls, adds a file-name encoder, and has helpers that turn
 * common IO failures into false. Only the Try methods and CreateDirectoryIfNeeded catch
 * exceptions; every other method lets them through.
 */
using System.Text;
using Core.Container;

namespace Core.Tools.FileManagement;

[Export(InstanceKind.Singleton, typeof(IFileService))]
public class FileService : IFileService
{
    /// <summary>
    /// A null or empty path gives false without touching the disk.
    /// </summary>
    public bool FileExists(string path) => !string.IsNullOrEmpty(path) && File.Exists(path);

    public string ReadAllText(string path) => File.ReadAllText(path);

    public Task<string> ReadAllTextAsync(string path, CancellationToken cancellationToken) =>
        File.ReadAllTextAsync(path, cancellationToken);

    public byte[] ReadAllBytes(string path) => File.ReadAllBytes(path);

    public void WriteAllText(string path, string text) => File.WriteAllText(path, text);

    public Task WriteAllTextAsync(string path, string text, CancellationToken cancellationToken) =>
        File.WriteAllTextAsync(path, text, cancellationToken);

    public Task WriteAllBytesAsync(string path, byte[] bytes) => File.WriteAllBytesAsync(path, bytes);

    public async Task WriteAllBytesSafeAsync(string path, byte[] bytes, CancellationToken cancellationToken)
    {
        // A bare file name has an empty directory, so no directory is created.
        var directory = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(directory))
        {
            Directory.CreateDirectory(directory);
        }

        // The bytes go to a sibling file such as data/a.bin.tmp, which replaces the target only
        // after it is fully written. If the write fails or is canceled, the target is untouched
        // and the temporary file may remain.
        var temporaryPath = path + ".tmp";
        await File.WriteAllBytesAsync(temporaryPath, bytes, cancellationToken);
        File.Move(temporaryPath, path, overwrite: true);
    }

    public bool CreateDirectoryIfNeeded(string directoryPath)
    {
        // Returns true if the directory exists or was created. IO, access, argument and
        // not-supported errors give false; other errors propagate.
        try
        {
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            return true;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
        {
            return false;
        }
    }

    public bool TryDeleteFile(string path)
    {
        try
        {
            // A missing file also counts as success.
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            return true;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
        {
            return false;
        }
    }

    public bool TryCleanDirectory(string directoryPath)
    {
        try
        {
            if (!Directory.Exists(directoryPath))
            {
                return true;
            }

            // Empties the directory but keeps it. A failure part-way returns false, with the
            // earlier entries already deleted.
            foreach (var file in Directory.EnumerateFiles(directoryPath))
            {
                File.Delete(file);
            }

            foreach (var directory in Directory.EnumerateDirectories(directoryPath))
            {
                Directory.Delete(directory, recursive: true);
            }

            return true;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
        {
            return false;
        }
    }

    public string EncodeFileName(string name)
    {
        // Adds the Windows-reserved characters to the platform's list, so they are always encoded.
        // '%' is encoded too, so encoded names stay unambiguous: "a:b" becomes "a%3Ab" and "50%"
        // becomes "50%25".
        var invalid = Path.GetInvalidFileNameChars().Concat(new[] { '/', '\\', ':', '*', '?', '"', '<', '>', '|' }).ToHashSet();
        var builder = new StringBuilder(name.Length);
        foreach (var c in name)
        {
            if (invalid.Contains(c) || c == '%')
            {
                builder.Append('%').Append(((int)c).ToString("X2"));
            }
            else
            {
                builder.Append(c);
            }
        }

        return builder.ToString();
    }
}
