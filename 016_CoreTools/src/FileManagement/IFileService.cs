namespace Core.Tools.FileManagement;

/// <summary>
/// File system access used by the persistence, cache and log services. The Try… and …IfNeeded
/// members report failure with false instead of throwing.
/// </summary>
public interface IFileService
{
    bool FileExists(string path);

    string ReadAllText(string path);

    Task<string> ReadAllTextAsync(string path, CancellationToken cancellationToken);

    byte[] ReadAllBytes(string path);

    void WriteAllText(string path, string text);

    Task WriteAllTextAsync(string path, string text, CancellationToken cancellationToken);

    Task WriteAllBytesAsync(string path, byte[] bytes);

    /// <summary>
    /// Writes to a temporary file next to the target and then moves it over the target, so a
    /// reader never sees a half-written file.
    /// </summary>
    Task WriteAllBytesSafeAsync(string path, byte[] bytes, CancellationToken cancellationToken);

    bool CreateDirectoryIfNeeded(string directoryPath);

    bool TryDeleteFile(string path);

    /// <summary>
    /// Deletes the files and subfolders of a folder, keeping the folder itself.
    /// </summary>
    bool TryCleanDirectory(string directoryPath);

    /// <summary>
    /// Makes a name safe to use as a file name: characters that file systems reject are escaped.
    /// </summary>
    string EncodeFileName(string name);
}
